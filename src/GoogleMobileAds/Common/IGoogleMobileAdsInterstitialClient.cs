/*
 * Interstitial client contract: create for an ad unit id, load an AdRequest, query IsLoaded, show,
 * then destroy.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;

    internal interface IGoogleMobileAdsInterstitialClient
    {
        // Interstitial
        void CreateInterstitialAd(string adUnitId);

        // |request| is of type AdRequest
        void LoadAd(AdRequest request);

        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
