namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface which the mediation adapter implements to respond to in-app purchases.
    /// </summary>
    public interface ICustomInAppPurchase
    {
        string ProductId { get; }

        /// <summary>
        /// Reports the outcome for ProductId back to the adapter that raised it.
        /// </summary>
        void RecordResolution(PurchaseResolutionType resolution);
    }
}
