namespace GoogleMobileAds.Api
{
    /// <summary>
    /// This handler implements methods needed for purchase processing.
    /// </summary>
    public interface IInAppPurchaseHandler
    {
        /// <summary>
        /// Called by the associated InterstitialAd that this IInAppPurchaseHandler has been
        /// attached to when a purchase has finished processing.
        /// </summary>
        /// <param name="result">The purchase result.</param>
        void OnInAppPurchaseFinished(IInAppPurchaseResult result);

        /// <summary>
        /// Called by the associated InterstitialAd that is registered with this
        /// IInAppPurchaseHandler to determine if the developer considers the purchase associated
        /// with an SKU to be valid. If the purchase is not to be processed this method should
        /// return false, in which case the purchase result will be ignored.
        /// </summary>
        /// <param name="sku">The product SKU identifier of the item being purchased.</param>
        /// <returns>true if the purchase is valid, false if it is not.</returns>
        bool IsValidPurchase(string sku);

        /// <summary>
        /// This property returns the public key tied to the associated Google Play Developer
        /// account for doing purchase validation. This property is only used on Android properties.
        /// </summary>
        string AndroidPublicKey { get; }
    }
}
