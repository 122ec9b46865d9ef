namespace GooglePlayGames.BasicApi
{
    /// Video Quality Levels. This defines the video recording quality that a player can
    ///             select in settings.
    public enum VideoQualityLevel
    {
        /// <summary>
        /// Unknown is -1, so SD through FullHD take values 0 to 3.
        /// </summary>
        Unknown = -1,
        /// Standard Definition
        SD,
        /// High Definition
        HD,
        /// Extra High Definition
        XHD,
        /// Full HD
        FullHD
    }
}
