namespace GoogleMobileAds.Api
{
    /// <summary>
    /// Represents the position of a banner ad.
    /// </summary>
    public enum AdPosition
    {
        /// <summary>
        /// Top is fixed at 0 and the rest follow as 1 to 5, so reordering changes their integer
        /// values.
        /// </summary>
        Top = 0,
        Bottom,
        TopLeft,
        TopRight,
        BottomLeft,
        BottomRight,
    }
}
