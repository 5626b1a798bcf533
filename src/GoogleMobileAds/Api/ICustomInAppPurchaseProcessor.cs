namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface for the an InAppPurchaseProcessor that will be called to handle
    /// custom InAppPurchases.
    /// </summary>
    public interface ICustomInAppPurchaseProcessor
    {
        /// <summary>
        /// The purchase passed in carries RecordResolution for reporting its outcome.
        /// </summary>
        void ProcessInAppPurchase(ICustomInAppPurchase purchase);
    }
}
