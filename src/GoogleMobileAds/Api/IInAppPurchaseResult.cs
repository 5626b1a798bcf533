namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface representing a default in-app purchase result that will be passed
    /// to <c>OnDefaultInAppPurchaseRequested</c> when a purchase is initiated by an ad.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        string ProductId { get; }

        /// <summary>
        /// Completes the purchase identified by ProductId.
        /// </summary>
        void FinishPurchase();
    }
}
