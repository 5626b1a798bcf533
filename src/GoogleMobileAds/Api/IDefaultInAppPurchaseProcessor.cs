namespace GoogleMobileAds.Api
{
    /// <summary>
    /// The interface implemented to have control over processing in app purchases.
    /// </summary>
    public interface IDefaultInAppPurchaseProcessor
    {
        void ProcessCompletedInAppPurchase(IInAppPurchaseResult result);

        /// <summary>
        /// Takes a SKU string. AndroidPublicKey has only a getter.
        /// </summary>
        bool IsValidPurchase(string sku);

        string AndroidPublicKey {
            get;
        }
    }
}
