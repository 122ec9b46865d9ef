namespace GooglePlayGames.BasicApi
{
    /// The state of the video capture overlay, corresponding to
    /// GooglePlayGames.BasicApi.Video.CaptureOverlayStateListener.
    public enum VideoCaptureOverlayState
    {
        Unknown = -1,
        /// <summary>
        /// Shown starts at 1, so Started, Stopped and Dismissed are 2, 3, 4.
        /// </summary>
        Shown = 1,
        Started,
        Stopped,
        Dismissed
    }
}
