namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The result of the purchase resolution.
    /// </summary>
    public enum PurchaseResolutionType { Failure, Success, Cancelled, InvalidProduct };
}
