namespace GooglePlayGames.BasicApi.Video
{
    /// Interface for a listener to get notified with a new state when the capture overlay
    ///             visibility changes.
    public interface CaptureOverlayStateListener
    {
        /// <summary>
        /// Called with the new state each time the overlay visibility changes.
        /// </summary>
        void OnCaptureOverlayStateChanged(VideoCaptureOverlayState overlayState);
    }
}
