/*
 * Internal contract for an interstitial client: create it for an ad unit, load a request, ask
 * whether it is loaded, show or destroy it, and pass purchase parameters.
 */
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    internal interface IGoogleMobileAdsInterstitialClient
    {
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();

        void SetInAppPurchaseParams(IInAppPurchaseListener listener, string androidPublicKey);
    }
}
