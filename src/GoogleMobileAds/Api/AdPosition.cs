namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents positions for the banner.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Values are fixed explicitly and may be passed to native code as integers.
        /// </summary>
        Top = 0,
        Bottom = 1,
        TopLeft = 2,
        TopRight = 3,
        BottomLeft = 4,
        BottomRight = 5
    }
}
