/*
 * Lazily created singleton that loads and shows full-screen interstitials from Google Mobile Ads
 * and Audience Network. Load, skipped for purchased users, builds a fresh AdMob interstitial whose
 * events set AdmobAdsLoaded. Show displays it only when that flag and IsLoaded both agree, then
 * loads the next one. RequestFBAds and ShowFBAds do the same for the Audience Network ad,
 * reporting load results to the mediation listener.
 */
using System;
using GoogleMobileAds.Api;
using UnityEngine;
using AudienceNetwork;

public class InterstitialAdsManager  {
    private static InterstitialAdsManager instance = null;
    GoogleMobileAds.Api.InterstitialAd AdmobAds;
    AudienceNetwork.InterstitialAd FaceBookAds;
    bool AdmobAdsLoaded = false;
    bool FaceBookAdsAdded = false;

    private InterstitialAdsManager()
    {
     
    }

    public static InterstitialAdsManager Inastance
    {
        get
        {
            if (instance == null)
            {
                instance = new InterstitialAdsManager();
            }
            return instance;
        }
    }

    private void RequestAdmobAds()
    {
        LogHelper.Instance.Log("LoadAds");

        // Reset first so Show refuses to use the old flag while the new ad is loading.
        AdmobAdsLoaded = false;
        string adId;
        // Offline logins use a different ad unit from every other login state.
        if (DataManager.Instance.LoginState == LoginType.Offline)
        {
            adId = "YOUR_ADMOB_INTERSTITIAL_OFFLINE_ID";
        }
        else
        {
            adId = "YOUR_ADMOB_INTERSTITIAL_ONLINE_ID";
        }

        AdmobAds = new GoogleMobileAds.Api.InterstitialAd(adId);


        AdmobAds.LoadAd(new AdRequest.Builder().Build());

        AdmobAds.OnAdLoaded += AdmobHandleOnAdLoaded;
        AdmobAds.OnAdFailedToLoad += AdmobHandleOnAdFailedToLoad;

    }


    public void RequestFBAds()
    {
        FaceBookAdsAdded = false;

        FaceBookAds = new AudienceNetwork.InterstitialAd("YOUR_FB_INTERSTITIAL_PLACEMENT_ID");
        this.FaceBookAds.Register(UIManager.Instance.gameObject);

        this.FaceBookAds.InterstitialAdDidLoad = delegate ()
        {
            FaceBookAdsAdded = true;
            AdmobMediationEventListenerHelper.Instance.OnAdFetchSucceeded();
        };

        this.FaceBookAds.InterstitialAdDidFailWithError = delegate (string error)
        {
            FaceBookAdsAdded = false;
            // A failed fetch always reports code 0 to the mediation listener, whatever the error
            // text.
            AdmobMediationEventListenerHelper.Instance.OnAdFetchFailed(0);
        };

        this.FaceBookAds.LoadAd();

    }

    void AdmobHandleOnAdLoaded(object sender, EventArgs args)
    {
        AdmobAdsLoaded = true;

        LogHelper.Instance.Log("Admob Load Success");
    }

    void AdmobHandleOnAdFailedToLoad(object sender, EventArgs args)
    {
        AdmobAdsLoaded = false;
        LogHelper.Instance.Log("Admob Load Failed");
    }

    public void Load()
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return;
        }
        RequestAdmobAds();

    }

    public void Show()
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return;
        }
        // No interstitial is shown while the rating popup is open.
        if (UIManager.Instance.ContainsUI("StarRatingUI"))
        {
            return;
        }

        if (AdmobAdsLoaded && AdmobAds != null && AdmobAds.IsLoaded())
        {
            AdmobAds.Show();
            // The next interstitial is loaded at once, for the next battle end.
            Load();
        }
    }

    public void ShowFBAds()
    {
        // Only the loaded flag and null are checked here; purchase state is not, unlike Show.
        if (FaceBookAdsAdded && FaceBookAds != null)
        {
            FaceBookAds.Show();
        }
    }

  
}
