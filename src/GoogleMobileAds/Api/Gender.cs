namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the possible gender of the user.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Explicit values keep the integer mapping stable.
        /// </summary>
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
