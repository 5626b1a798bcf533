namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The native ad type.
    /// </summary>
    public enum NativeAdType { CustomTemplate }
}
