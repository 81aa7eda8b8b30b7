namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Gender options for targeting.
    /// </summary>
    public enum Gender
    {
        /// <summary>
        /// Unknown is 0, so default(Gender) and unset values read as Unknown.
        /// </summary>
        Unknown = 0,

        Male,

        Female
    }
}
