namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The position of the banner view on the screen.
    /// </summary>
    public enum AdPosition { Top, Bottom, TopLeft, TopRight, BottomLeft, BottomRight };
}
