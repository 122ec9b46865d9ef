namespace GooglePlayGames.BasicApi
{
    /// The recording mode.
    public enum VideoCaptureMode
    {
        /// <summary>
        /// Unknown is -1, so File is 0 and Stream is 1.
        /// </summary>
        Unknown = -1,
        File,
        Stream
    }
}
