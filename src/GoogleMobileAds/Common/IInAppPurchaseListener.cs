/*
 * Internal callbacks that relay purchase completion and per-SKU validity checks to a listener.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IInAppPurchaseListener
    {
        void FireOnInAppPurchaseFinished(IInAppPurchaseResult result);

        bool FireIsValidPurchase(string sku);
    }
}
