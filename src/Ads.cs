/*
 * Shows Chartboost interstitials and an AdMob banner around game events. Start reads the "HideAds"
 * preference and, unless it is 1, initializes Chartboost, loads a top banner and pre-caches the
 * "gameover" interstitial. FloorManager's game-over and ads events schedule an interstitial once
 * the camera shake time has passed. InApp's hideAds event hides the banner and blocks later
 * interstitials. Handlers stay attached only while the component is enabled.
 */
using System.Collections;
using Chartboost;
using UnityEngine;

public class Ads : MonoBehaviour
{
    public string CB_android_ID;
    public string CB_android_Token;
    public GoogleMobileAds.Api.BannerView bannerView;
    public string CB_IOS_ID;
    public string CB_IOS_Token;
    public string AdMob_ID_Android;
    public string AdMob_ID_iOS;
    public int adRefereshInterval = 5;
    public bool isAdMobTesting;

    /// <summary>
    /// Static, so every Ads instance shares this count; ShowAd resets it to 0 whenever an ad is
    /// shown.
    /// </summary>
    private static int gameOverCount = 0; 
    private bool isAdsDisabled;

    void OnEnable ()
    {
        FloorManager.gameOverEvent += ShowAds;
        FloorManager.adsEvent += ShowAds;
        InApp.hideAds += HideAds;
    }

    void OnDisable ()
    {
        FloorManager.gameOverEvent -= ShowAds;
        FloorManager.adsEvent -= ShowAds;
        InApp.hideAds -= HideAds;
    }

    void Start ()
    {
        // When ads are disabled, no banner is created, which is why OnDestroy and HideAds check
        // bannerView for null.
        isAdsDisabled = PlayerPrefs.GetInt ("HideAds") == 1;
        if(isAdsDisabled)
            return;

        Chartboost.CBBinding.init (CB_android_ID, CB_android_Token);

        bannerView = new GoogleMobileAds.Api.BannerView(AdMob_ID_Android, GoogleMobileAds.Api.AdSize.Banner, GoogleMobileAds.Api.AdPosition.Top);

        GoogleMobileAds.Api.AdRequest request = new GoogleMobileAds.Api.AdRequest.Builder().Build();

        bannerView.LoadAd(request);

        Chartboost.CBBinding.cacheInterstitial("gameover");
    }

    void OnDestroy ()
    {
        if (bannerView != null)
            bannerView.Destroy();
    }

    void ShowAds ()
    {
        // Invoke looks the method up by name, so renaming ShowAd silently stops interstitials.
        Invoke ("ShowAd", FloorManager.instance.shakeTime);
    }

    void ShowAd ()
    {
        gameOverCount++;
        if (gameOverCount >= 1 && !isAdsDisabled)
        {
            print("Showing CB ad");
            gameOverCount = 0;
            Chartboost.CBBinding.showInterstitial("gameover");
            // Caching again right after showing keeps an interstitial ready for the next call.
            Chartboost.CBBinding.cacheInterstitial("gameover");
        }
    }

    void HideAds ()
    {
        if (bannerView != null)
            bannerView.Hide();
        isAdsDisabled = true;
    }

    void MoreGames ()
    {
        CBBinding.showMoreApps ();
    }

    void ShowBannerAd (bool doShow)
    {
        if (doShow) {
            print("Showing admob banner");
            AdMobPlugin.ShowBannerView ();
            // The coroutine is started by name so that StopCoroutine with the same string can end
            // the refresh loop.
            StartCoroutine ("RequestNewAd");
        } else {
            StopCoroutine ("RequestNewAd");
            AdMobPlugin.HideBannerView ();
        }
    }

    IEnumerator RequestNewAd ()
    {
        while (true) {
            yield return new WaitForSeconds (adRefereshInterval);
            AdMobPlugin.RequestBannerAd (isAdMobTesting, "{\"color_bg\":\"AAAAFF\"}");
        }
    }
}
