namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This result object allows the derived IInAppPurchaseHandler access to the product
    /// identifier associated with the purchase and a method for finishing the transaction on
    /// Android products. Note that this method is only called for Android platforms.
    /// </summary>
    public interface IInAppPurchaseResult
    {
        /// <summary>
        /// This method is called by the derived IInAppPurchaseHandler to indicate that the
        /// transaction has completed.
        /// </summary>
        void FinishPurchase();

        /// <summary>
        /// Returns the identifier for the product being processed.
        /// </summary>
        string ProductId { get; }
    }
}
