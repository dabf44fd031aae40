/*
 * Routes four native-ad slots, numbered 0 to 3 by the constants below, to their per-slot helper
 * singletons, and keeps the last ad content received for each slot. LoadAds(type, adId) makes sure
 * the slot's helper holds a FacebookAdsBase for that placement and starts a fetch whose result
 * goes to the mediation listener. Refresh and RefreshAdChoice store content into the slot's
 * AdsStruct and call RefreshUI, which redraws whichever matching UI is open and records
 * impressions. For purchased users the loading, state and content methods return early with false,
 * null or nothing; ShowAds, RecordImpression and ClickCallBack make no such check.
 */
using System;
using UnityEngine;

/// <summary>
/// Content of one native ad for display: Refresh fills the texts and main textures, and
/// RefreshAdChoice fills the AdChoice fields.
/// </summary>
public class AdsStruct
{
    public Texture2D Texture;
    public Texture2D Icon;
    public Texture2D AdChoiceIcon;
    public string Title;
    public string Body;
    public string CallToAction;
    public string Subtitle;
    public string SocialContext;
    public string AdChoicesText;
    public string AdChoicesLinkUrl;
    public int value;
}

public class NativeAdsManager  {
    private static NativeAdsManager instance = null;
    /// <summary>
    /// Slot ids passed as AdType to every method; for any other value IsLoaded returns false and
    /// GetAds returns null.
    /// </summary>
    public const int MainMenuFbAd = 0;
    public const int BattleEndFbAd = 1;
    public const int InGameFbAd = 2;
    public const int ExitPlayFbAd = 3;

    /// <summary>
    /// Last content per slot; null until the first Refresh or RefreshAdChoice for that slot.
    /// </summary>
    AdsStruct MainMenuAdStruct;
    AdsStruct BattleEndFbAdStruct;
    AdsStruct InGameFbAdStruct;
    AdsStruct ExitPlayFbAdStruct;

  
    private NativeAdsManager()
    {
    }


    public static NativeAdsManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new NativeAdsManager();
            }
            return instance;
        }
    }
    
    public bool IsLoaded(int AdType)
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return false;
        }
        switch (AdType)
        {
            case MainMenuFbAd:
                // Loaded state comes from the slot's helper, not from the cached AdsStruct.
                return MainMenuFaceBookNativeAdsHelper.Instance.GetLoaded();
            case BattleEndFbAd:
                return BattleEndFacebookAdsHelper.Instance.GetLoaded();
            case InGameFbAd:
                return InGameFacebookHelper.Instance.GetLoaded();
            case ExitPlayFbAd:
                return ExitPlayFacebookAdsHelper.Instance.GetLoaded();
            default:
                return false;

        }

    }
    /// <summary>
    /// Refetches on the slot's current FacebookAdsBase through ChangeAds with no callbacks, so the
    /// mediation listener hears nothing; the overload taking adId is the one that reports.
    /// </summary>
    public void LoadAds(int AdType)
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return;
        }
        switch (AdType)
        {
            case MainMenuFbAd:
                MainMenuFaceBookNativeAdsHelper.Instance.ChangeAds();
                break;
            case BattleEndFbAd:
                BattleEndFacebookAdsHelper.Instance.ChangeAds();
                break;
            case InGameFbAd:
                InGameFacebookHelper.Instance.ChangeAds();
                break;
            case ExitPlayFbAd:
                ExitPlayFacebookAdsHelper.Instance.ChangeAds();
                break;
        }
    }
    public void LoadAds(int AdType, string adId)
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return;
        }
        FacebookAdsBase ads = null;
        switch (AdType)
        {
            case MainMenuFbAd:
                ads = MainMenuFaceBookNativeAdsHelper.Instance.GetFacebookAds();
                break;
            case BattleEndFbAd:
                ads = BattleEndFacebookAdsHelper.Instance.GetFacebookAds();
                break;
            case InGameFbAd:
                ads = InGameFacebookHelper.Instance.GetFacebookAds();
                break;
            case ExitPlayFbAd:
                ads = ExitPlayFacebookAdsHelper.Instance.GetFacebookAds();
                break;
        }

        // The existing object is kept only when its ID equals adId. For example, a new placement
        // for BattleEndFbAd builds a new FacebookAdsBase, which then replaces the helper's one
        // below.
        if(ads == null || !ads.GetID().Equals(adId))
        {
            ads = new FacebookAdsBase(adId, AdType);
        }


        switch (AdType)
        {
            case MainMenuFbAd:
                MainMenuFaceBookNativeAdsHelper.Instance.SetFacebookAds(ads);
                break;
            case BattleEndFbAd:
                BattleEndFacebookAdsHelper.Instance.SetFacebookAds(ads);
                break;
            case InGameFbAd:
                InGameFacebookHelper.Instance.SetFacebookAds(ads);
                break;
            case ExitPlayFbAd:
                ExitPlayFacebookAdsHelper.Instance.SetFacebookAds(ads);
                break;
        }

        // Success and failure both go to the mediation listener; failures always report code 0.
        ads.ChangeAds(()=>
        {
            AdmobMediationEventListenerHelper.Instance.OnAdFetchSucceeded();
        }
        , (error)=>
        {
            AdmobMediationEventListenerHelper.Instance.OnAdFetchFailed(0);
        });
        
    }


    public void ShowAds(int AdType)
    {
        switch (AdType)
        {
            // Only BattleEndFbAd acts: it counts an impression and opens BattleEndAdsUI; the other
            // slots show nothing here.
            case MainMenuFbAd:
                break;
            case BattleEndFbAd:
                {
                    RecordImpression(AdType);
                    UIManager.Instance.CreateUI("BattleEndAdsUI");
                }
                break;
            case InGameFbAd:
                {
                }
                break;
            case ExitPlayFbAd:
                {
                }
                break;
        }
    }

    public void Refresh(int AdType,string title, string body,string subtitle, string socialContent, string callToAction, Texture2D texture,Texture2D icon)
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return;
        }
        // A new AdsStruct replaces the slot's old one, so AdChoice fields set earlier are lost.
        // Call RefreshAdChoice after Refresh, not before, to keep both.
        AdsStruct ads = new AdsStruct();
        ads.Title = title;
        ads.Texture = texture;
        ads.Icon = icon;
        ads.Body = body;
        ads.Subtitle = subtitle;
        ads.CallToAction = callToAction;
        ads.SocialContext = socialContent;

        switch (AdType)
        {
            case MainMenuFbAd:
                MainMenuAdStruct = ads;
                break;
            case BattleEndFbAd:
                BattleEndFbAdStruct = ads;
                break;
            case InGameFbAd:
                InGameFbAdStruct = ads;
                break;
            case ExitPlayFbAd:
                ExitPlayFbAdStruct = ads;
                break;
        }


        RefreshUI(AdType);
    }

    public void RefreshAdChoice(int AdType, Texture2D AdChoiceIcon, string AdChoicesLinkUrl, string AdChoicesText)
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return;
        }
        AdsStruct ads = null;
        switch (AdType)
        {
            case MainMenuFbAd:
                ads = MainMenuAdStruct;
                break;
            case BattleEndFbAd:
                ads = BattleEndFbAdStruct;
                break;
            case InGameFbAd:
                ads = InGameFbAdStruct;
                break;
            case ExitPlayFbAd:
                ads = ExitPlayFbAdStruct;
                break;
        }

        // Updates the slot's struct in place; a fresh one is made only when the slot was empty,
        // and it is stored back below so it is kept.
        if(ads == null)
        {
            ads = new AdsStruct();
        }

        ads.AdChoiceIcon = AdChoiceIcon;
        ads.AdChoicesLinkUrl = AdChoicesLinkUrl;
        ads.AdChoicesText = AdChoicesText;
        Debug.Log("AdchoiceLinkUrl:" +  ads.AdChoicesLinkUrl);

        switch (AdType)
        {
            case MainMenuFbAd:
                MainMenuAdStruct = ads;
                break;
            case BattleEndFbAd:
                BattleEndFbAdStruct = ads;
                break;
            case InGameFbAd:
                InGameFbAdStruct = ads;
                break;
            case ExitPlayFbAd:
                ExitPlayFbAdStruct = ads;
                break;
        }


        RefreshUI(AdType);
    }



    /// <summary>
    /// Returns null for purchased users, unknown types and slots not yet refreshed; callers must
    /// handle all three.
    /// </summary>
    public AdsStruct GetAds(int AdType)
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.PurchasedUser)
        {
            return null;
        }
        switch (AdType)
        {
            case MainMenuFbAd:
                return MainMenuAdStruct;
            case BattleEndFbAd:
                return BattleEndFbAdStruct;
            case InGameFbAd:
                return InGameFbAdStruct;
            case ExitPlayFbAd:
                return ExitPlayFbAdStruct;

        }


        return null;
    }


    /// <summary>
    /// Forwards to the slot's helper without checking purchase state or whether the slot has
    /// content.
    /// </summary>
    public void RecordImpression(int AdType)
    {
        switch (AdType)
        {
            case MainMenuFbAd:
                MainMenuFaceBookNativeAdsHelper.Instance.RecordImpression();
                break;
            case BattleEndFbAd:
                BattleEndFacebookAdsHelper.Instance.RecordImpression();
                break;
            case InGameFbAd:
                InGameFacebookHelper.Instance.RecordImpression();
                break;
            case ExitPlayFbAd:
                ExitPlayFacebookAdsHelper.Instance.RecordImpression();
                break;
        }
    }


    public void ClickCallBack(int AdType)
    {
        // Every click is logged as the Press_Ads event with value 0 before it is forwarded,
        // whatever the slot.
        FacebookHandler.Instance.AlikeLog("Press_Ads", 0f);
        switch (AdType)
        {
            case MainMenuFbAd:
                MainMenuFaceBookNativeAdsHelper.Instance.ClickCallBack();
                break;
            case BattleEndFbAd:
                BattleEndFacebookAdsHelper.Instance.ClickCallBack();
                break;
            case InGameFbAd:
                InGameFacebookHelper.Instance.ClickCallBack();
                break;
            case ExitPlayFbAd:
                ExitPlayFacebookAdsHelper.Instance.ClickCallBack();
                break;
        }

    }

    /// <summary>
    /// Redraws only UIs that are currently open. An impression is counted only when a UI is there
    /// to show the ad, so content that arrives while the screen is closed records nothing until a
    /// later refresh finds it open.
    /// </summary>
    private void RefreshUI(int AdType)
    {
        switch (AdType)
        {
            case MainMenuFbAd:
                {
                    if (UIManager.Instance.ContainsUI("MainCenter2DUI"))
                    {
                        RecordImpression(AdType);
                        ((MainCenter2DUI)UIManager.Instance.GetUI("MainCenter2DUI")).RefreshAds();
                    }
                }
                break;
            case BattleEndFbAd:
                {
                    if (UIManager.Instance.ContainsUI("BattleEndAdsUI"))
                    {
                        RecordImpression(AdType);
                        ((BattleEndAdsUI)UIManager.Instance.GetUI("BattleEndAdsUI")).RefreshAds();
                    }
                }
                break;
            case InGameFbAd:
                {

                    if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
                    {
                        // Random.Range with int bounds returns 0 to 99, so 3 of 100 values pass
                        // and about 3% of these refreshes record an impression.
                        if (UnityEngine.Random.Range(0,100) < 3)
                        {
                            RecordImpression(AdType);
                        }
                        
                        ((GameSceneLeftTopUI)UIManager.Instance.GetUI("GameSceneLeftTopUI")).RefreshAds();
                    }

                    // This second in-game UI is refreshed without recording an impression.
                    if (UIManager.Instance.ContainsUI("GameSceneAdsUI"))
                    {
                        ((GameSceneAdsUI)UIManager.Instance.GetUI("GameSceneAdsUI")).RefreshAds();
                    }
                }
                break;
            case ExitPlayFbAd:
                {
                    // The exit popup is refreshed without recording an impression.
                    if (UIManager.Instance.ContainsUI("PopupLeaveUI"))
                    {
                        ((PopupLeaveUI)UIManager.Instance.GetUI("PopupLeaveUI")).RefreshAds();
                    }
                }
                break;

        }

    }
}
