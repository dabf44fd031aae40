/*
 * Lazily created holder of the main-menu slot's FacebookAdsBase, through which NativeAdsManager
 * loads, checks, counts and clicks that ad. The constructor builds it only for the Android,
 * Android8ball and AndroidSudan channels, all with the same placement and the MainMenuFbAd slot.
 * On other channels it stays null until SetFacebookAds supplies one, and every other method needs
 * it set.
 */
using UnityEngine;

public class MainMenuFaceBookNativeAdsHelper {

    private FacebookAdsBase facebookAds;

    private static MainMenuFaceBookNativeAdsHelper instance = null;

    private MainMenuFaceBookNativeAdsHelper()
    {
        if (DataManager.Instance.VersionConf.ChannelID == ChannelType.Android8ball
                || DataManager.Instance.VersionConf.ChannelID == ChannelType.AndroidSudan)
        {
            facebookAds = new FacebookAdsBase("YOUR_FB_NATIVE_PLACEMENT_ID", NativeAdsManager.MainMenuFbAd);
        }
        else
        {
            if (DataManager.Instance.VersionConf.ChannelID == ChannelType.Android)
            {
                facebookAds = new FacebookAdsBase("YOUR_FB_NATIVE_PLACEMENT_ID", NativeAdsManager.MainMenuFbAd);
            }
        }


    }


    public static MainMenuFaceBookNativeAdsHelper Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new MainMenuFaceBookNativeAdsHelper();
            }
            return instance;
        }
    }


    public FacebookAdsBase GetFacebookAds()
    {
        return facebookAds;
    }

    public void SetFacebookAds(FacebookAdsBase ads)
    {
        facebookAds = ads;
    }

    public void LoadAds()
    {
        facebookAds.LoadAds(null, null);
    }

    public bool GetLoaded()
    {
  
        return facebookAds.IsLoaded();
    }

    public void RecordImpression()
    {
        facebookAds.RecordImpression();
    }

    public void ClickCallBack()
    {
        // The click is forwarded to the native ad first, then ChangeAds is started with no
        // callbacks.
        facebookAds.NativeAd.ExternalClick();
        ChangeAds();
    }

    public void ChangeAds()
    {
        facebookAds.ChangeAds(null, null);
    }
}
