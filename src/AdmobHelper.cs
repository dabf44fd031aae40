using GoogleMobileAds.Api;

/// <summary>
/// The AdMob ads: an interstitial ad shown in and after matches, and a rewarded video shown from
/// the end of a match. Both start loading when the helper is first used.
/// </summary>
public class AdmobHelper
{
    private const string InterstitialUnitId = "ADMOB_INTERSTITIAL_UNIT_ID";
    private const string RewardVideoUnitId = "ADMOB_REWARD_VIDEO_UNIT_ID";

    private static AdmobHelper _instance;
    public static AdmobHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AdmobHelper();
            }
            return _instance;
        }
    }

    private InterstitialAd interstitial;
    private InterstitialAd rewardVideo;

    private AdmobHelper()
    {
        LoadAds();
        LoadRewardVideo();
    }

    /// <summary>
    /// Loads a new interstitial ad unless one is loading or loaded.
    /// </summary>
    public void LoadAds()
    {
        if (interstitial != null)
        {
            return;
        }
        interstitial = new InterstitialAd(InterstitialUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }

    public bool IsLoaded()
    {
        return interstitial != null && interstitial.IsLoaded();
    }

    /// <summary>
    /// Shows the interstitial ad if it is loaded; a new one is loaded for next time.
    /// </summary>
    public void ShowAds()
    {
        if (!IsLoaded())
        {
            return;
        }
        interstitial.Show();
        interstitial = null;
        LoadAds();
    }

    /// <summary>
    /// Drops the interstitial ad; the next LoadAds loads a new one.
    /// </summary>
    public void DestroyAds()
    {
        interstitial = null;
    }

    private void LoadRewardVideo()
    {
        rewardVideo = new InterstitialAd(RewardVideoUnitId);
        rewardVideo.LoadAd(new AdRequest.Builder().Build());
    }

    public bool IsLoadedRewardVide()
    {
        return rewardVideo != null && rewardVideo.IsLoaded();
    }

    /// <summary>
    /// Shows the rewarded video if it is loaded, then loads the next one.
    /// </summary>
    public void ShowRewardVideoAd()
    {
        if (!IsLoadedRewardVide())
        {
            return;
        }
        rewardVideo.Show();
        LoadRewardVideo();
    }
}
