/*
 * Runs the main menu's top-left panel: the role card with level, name, experience bar and icon,
 * the VIP badge and progress, and the free-coins button with its 8-hour countdown. It also handles
 * the Android back key. Show sets tween targets and button visibility for the 2D or 3D layout,
 * then plays four position tweens, delayed by 0.4 seconds only on the first showing. Update opens
 * the free-coins popup on its own when coins run low after the wait, and it redraws the badge or
 * countdown about once a second. OnpressBackHandler leaves the 3D, offline or mini-game view for
 * the 2D view, and ResetMainMenu hides all four corner panels, each queued to show itself again
 * once its tween has finished.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using Debug = UnityEngine.Debug;

public class MainLeftTopUI : BaseUI
{
    public TweenPosition roleinfo;
    public TweenPosition VipTweenPos;
    public TweenPosition FreeCoinsTweenPos;
    public TweenPosition BackTweenPos;

    public GameObject VipObj;
    public GameObject BackObj;

    public UITexture roleicon;
    public UISprite rolelevelBg;
    public UILabel level;
    public UILabel nickName;
    public UIProgressBar progress;

    public GameObject Gold_ReadIcon;

    /// <summary>
    /// False until the first delayed slide-in has run; later calls to Show play the tweens at once.
    /// </summary>
    private bool visted = false;
    private Coroutine waitForShowCoroutine;

    public GameObject MaskGameObject;

    public UITexture CountryTexture;

    /// <summary>
    /// Static and shared across instances; nothing in this class assigns it.
    /// </summary>
    public static Transform DiamondTrans = null;

    public UILabel Gold_RedLabel;
    public UIProgressBar Vip_Progress;
    public UISprite VipLevelSpr;

    public UILabel FreeCoinsTimer;

    /// <summary>
    /// Update redraws the red badge and countdown once per this many seconds.
    /// </summary>
    float updateDeltaTime = 1f;
    /// <summary>
    /// Starts at -1 so the first Update call already passes the throttle check.
    /// </summary>
    float lastUpdateTime = -1f;

    IEnumerator WaitForShow()
    {
        yield return new WaitForSeconds(0.4f);
        VipTweenPos.PlayForward();
        FreeCoinsTweenPos.PlayForward();
        BackTweenPos.PlayForward();
        roleinfo.PlayForward();

        visted = true;

        // Level-up gifts are checked only after the first slide-in has finished.
        PopUpLevelGiftUI.CheckLevelUpToShow();
    }

    public override void Show()
    {
        NGUITools.SetActive(VipObj, false);
        NGUITools.SetActive(BackObj, false);

        // The free-coins button appears from level 2; below that it stays hidden.
        if (PlayerDataManager.Instance.currRoledata.userbase.Level >= 2)
        {
            FreeCoinsTweenPos.gameObject.SetActive(true);
        }
        else
        {
            FreeCoinsTweenPos.gameObject.SetActive(false);
        }

        // Scales the back button's target only while it still holds the raw value 38, so repeated
        // calls to Show do not scale it again.
        if (BackTweenPos.to.x == 38f)
        {
            BackTweenPos.to.x = 38f * UIManager.screenRationToNormal;
        }

        // The 2D layout uses a role card target of 135, puts free coins at 420 and shows VIP from
        // level 2. The other layout uses 205 and 370, hides VIP and shows the back button.
        if (DataManager.Instance.uiPanelType == UIPanelType.UIType_2D)
        {

            roleinfo.to.x = 135f;
            FreeCoinsTweenPos.from.x = 420f;
			FreeCoinsTweenPos.to.x = 420f;
            if (PlayerDataManager.Instance.currRoledata.userbase.Level >= 2)
            {
                NGUITools.SetActive(VipObj, true);
            }

            NGUITools.SetActive(BackObj, false);
        }
        else
        {
            roleinfo.to.x = 205f;
            FreeCoinsTweenPos.from.x = 370f;
            FreeCoinsTweenPos.to.x = 370f;

            NGUITools.SetActive(VipObj, false);
            NGUITools.SetActive(BackObj, true);
        }

        if (UIManager.Instance.ContainsUI("MainBG"))
        {
            (UIManager.Instance.GetUI("MainBG") as MainBG).ShowDefalutBG();
        }

        // Hidden here and then left to the shared red icon refresh to decide again.
        Gold_ReadIcon.SetActive(false);
        RedIconManager.Instance.RefreshReadIconChange();

        RefreshRoleInfo();

        if (!visted)
        {
            UIManager.Instance.SetActive(MaskGameObject,false);
            waitForShowCoroutine = StartCoroutine(WaitForShow());
        }
        else
        {
            VipTweenPos.PlayForward();
            FreeCoinsTweenPos.PlayForward();
            BackTweenPos.PlayForward();
            roleinfo.PlayForward();
        }

        RefreshCountry();
        
    }

    public override void Hide()
    {
        VipTweenPos.PlayReverse();
        FreeCoinsTweenPos.PlayReverse();
        BackTweenPos.PlayReverse();
        roleinfo.PlayReverse();

        // Stops a pending first slide-in so it cannot play after the panel is hidden.
        StopCoroutine(waitForShowCoroutine);
    }

    void Update()
    {
        // The Escape key is handled only while the back button is shown, only on Android, and not
        // while matchmaking is open.
        if (NGUITools.GetActive(BackObj))
        {
            if (Application.platform == RuntimePlatform.Android)
            {
                if (Input.GetKeyDown(KeyCode.Escape) && !UIManager.Instance.ContainsUI("RoleMatchingUI"))
                {
                    OnpressBackHandler();
                }
            }
        }

        // After at least 480 minutes, but below the 999999 bound, a player holding fewer than 20
        // coins gets the free-coins popup opened automatically; that handler returns early when
        // the popup already exists, so this does not stack popups each frame.
        if (TimeManager.Instance.GetFreeCoinsDeltaTime().TotalMinutes >= 480)
        {
                        if (TimeManager.Instance.GetFreeCoinsDeltaTime().TotalMinutes < 999999)
                       {
                              if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins < 20)
                              {
        		                 OnPressFreeCoinsHandler ();
        	                  }
        	                 }
		}

        //Determine whether should show read icon
        if (updateDeltaTime + lastUpdateTime > Time.time)
        {
            return;
        }

        lastUpdateTime = Time.time;
        
        // Once 8 hours have passed since FreeTime, the badge shows "1" and the countdown text is
        // cleared.
        if (TimeManager.Instance.FreeTimeIsInited && TimeManager.Instance.GetFreeCoinsDeltaTime().TotalHours >= 8)
        {
            NGUITools.SetActive(Gold_ReadIcon, true);
            Gold_RedLabel.text = "1";
            FreeCoinsTimer.text = string.Empty;
        }
        else
        {
            NGUITools.SetActive(Gold_ReadIcon, false);

            // The time left is FreeTime plus 8 hours, minus server time.
            var deltaTime = TimeManager.Instance.FreeTime.AddHours(8) - (TimeManager.Instance.ServerTime);

            // Minutes and seconds are padded to two digits, so 5 becomes "05".
            var minutesString = deltaTime.Minutes.ToString().Length > 1 ? deltaTime.Minutes.ToString() : "0" + deltaTime.Minutes;
            var secondString = deltaTime.Seconds.ToString().Length > 1 ? deltaTime.Seconds.ToString() : "0" + deltaTime.Seconds;
            
            // The label is updated on every refresh, including the last hour of the countdown.
            if (deltaTime.Hours >= 0)
            {
                // Hours get a leading "0", so 2 hours, 5 minutes and 7 seconds shows as
                // "02:05:07".
                FreeCoinsTimer.text = "0" + deltaTime.Hours.ToString() + ":" + minutesString + ":" + secondString;
            }

        }
    }

    public void RefreshRoleInfo()
    {
        level.text = PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
        // Each refresh logs the current level as an analytics event.
        AnalyticsManager.Instance.CustomEvent("log","info","level"+PlayerDataManager.Instance.currRoledata.userbase.Level,1);
        nickName.text = PlayerDataManager.Instance.currRoledata.userbase.NickName;
        // The bar is the share of this level's experience already earned; with 100 needed for the
        // previous level, 300 for this one and 150 held, it reads 50/200 = 0.25.
        progress.value = ((float)(PlayerDataManager.Instance.currRoledata.userbase.Exp - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1)))
            /
        (MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level) - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1));

        // The icon texture is set in the callback, once it has been loaded from the player's URL.
        PlayerDataManager.Instance.currRoledata.LoadIcon
            (PlayerDataManager.Instance.currRoledata.userbase.IconUrl,
             delegate(Texture2D icon)
             {
                roleicon.mainTexture = icon;
             }, -1f);

        Vip_Progress.value = GetcurrVipProgress(PlayerDataManager.Instance.currRoledata.userbase.Vip);
        VipLevelSpr.spriteName = (MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip)).ToString();
       
    }

    /// <summary>
    /// Finds the first VIP tier whose NeedPoint is above the player's points, and divides the
    /// points gained since the previous tier by the points between the two tiers.
    /// </summary>
    public float GetcurrVipProgress(uint vipPoint)
    {
        // num holds points gained since the previous tier, and v holds the width of the current
        // tier.
        float num = 0;
        float v = 0;
        for (int i = 0; i < JsonManager.Instance.vipConfigure.Count; i++)
        {
            if (JsonManager.Instance.vipConfigure[i].NeedPoint > (long)vipPoint)
            {
                // Example: tiers at 0, 100 and 300 with 150 points stop at the 300 tier, so num is
                // 50, v is 200 and the progress is 0.25.
                num = vipPoint - (uint)JsonManager.Instance.vipConfigure[i - 1].NeedPoint;
                v = (uint)JsonManager.Instance.vipConfigure[i].NeedPoint - (uint)JsonManager.Instance.vipConfigure[i - 1].NeedPoint;
                break;
            }
        }
        // If no tier is above the player's points, the progress is full.
        return v > 0 ? num / v : 1f;


    }

    public void RefreshCountry()
    {
        // The texture is changed only when a country icon exists; otherwise the old one stays.
        if (PlayerDataManager.Instance.currRoledata.userbase.countryIcon != null)
        {
            CountryTexture.mainTexture = PlayerDataManager.Instance.currRoledata.userbase.countryIcon;
        }
    }

    public void OnFinished()
    {
        EventDelegate temp = null;
        // The delegate removes itself after one call, so ResetMainMenu's following Hide leads to
        // exactly one new Show once the role card tween finishes.
        temp = EventDelegate.Add(roleinfo.onFinished, () =>
                                 {
                                     Show();
                                     roleinfo.RemoveOnFinished(temp);
                                 });

    }

    //Pop up gift menu
    public void OnPressFreeCoinsHandler()
    {
        // Returns at once when the popup is already open, which lets Update call this every frame
        // without repeating analytics or ads.
        if (UIManager.Instance.ContainsUI("PopUpFreeCoinsUI"))
        {
            return;
        }
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressFreecoins", "all", 1);
        Eventmanager.Instance.AddState(2048);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressFreecoins", "firstin", 1);
        }
        // State 8 is added after the OnState check, and an ad load with argument 1 is started
        // before the popup is created.
        Eventmanager.Instance.AddState(8);
        NativeAdsManager.Instance.LoadAds(1);
        UIManager.Instance.CreateUI("PopUpFreeCoinsUI");

    }

    //Pop up vip menu
    public void OnPressVIPHandler()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressVIP", "all", 1);
        Eventmanager.Instance.AddState(2048);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressVIP", "firstin", 1);
        }

        UIManager.Instance.CreateUI("Loading");
        // Player data is reloaded before the VIP popup opens; the loading screen covers the wait
        // and is hidden on success and on error.
        PlayerDataManager.Instance.currRoledata.userbase.Load(PlayerDataManager.Instance.currRoledata.serverID,
                                               () =>
                                               {
                UIManager.Instance.Hide("Loading");
                                                   UIManager.Instance.CreateUI("PopUpVIPUI");
        },

         delegate(PlayerIOClient.PlayerIOError value)
                                               {   
                                                   UIManager.Instance.Hide("Loading");
                                                   // On a load error the VIP popup is not opened; a
                                                   // warning with a single close action appears
                                                   // instead.
                                                   WarnningUI.AddWarnning(new WarnningStruct(JsonManager.Instance.languageConfigure[490],
                                                                                             JsonManager.Instance.languageConfigure[608],
                                                                                             delegate {
                    UIManager.Instance.Hide("WarnningUI");
                },
                                                                                             null,1,0)
                                                                          );
                },true);

    }

    //Pop up the video menu 
    public void OnPressVideoHandler()
    {
        UIManager.Instance.CreateUI("PopUpVideoUI");
    }

    /// 手机返回键响应
    public void OnpressBackHandler()
    {
        // Each branch closes its current view, creates the 2D center panel, marks the panel type
        // as 2D and then resets the corner panels; the 2D view itself does nothing here.
        if (DataManager.Instance.uiPanelType == UIPanelType.UIType_3D)
        {
            UIManager.Instance.DestroyUI("MainSingleMatch3DUI");
            UIManager.Instance.CreateUI("MainCenter2DUI", UIManager.Instance.LeftTop, true);

            DataManager.Instance.uiPanelType = UIPanelType.UIType_2D;
            // Only leaving the 3D view starts an ad load, with argument 0.
            NativeAdsManager.Instance.LoadAds(0);
            ResetMainMenu();
        }
        else if (DataManager.Instance.uiPanelType == UIPanelType.Offline)
        {
            UIManager.Instance.Hide("PopupOfflineUI");
            UIManager.Instance.CreateUI("MainCenter2DUI", UIManager.Instance.LeftTop, true);
            DataManager.Instance.uiPanelType = UIPanelType.UIType_2D;
            ResetMainMenu();
        }
        else if (DataManager.Instance.uiPanelType == UIPanelType.MiniGame)
        {
            UIManager.Instance.Hide("PopUpMiniGameUI");
            UIManager.Instance.CreateUI("MainCenter2DUI", UIManager.Instance.LeftTop, true);
            DataManager.Instance.uiPanelType = UIPanelType.UIType_2D;
            ResetMainMenu();
        }
    }

    /// <summary>
    /// Each corner panel queues a single Show before it hides, so after its reverse tween it comes
    /// back laid out for the new panel type.
    /// </summary>
    public void ResetMainMenu()
    {
        (UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI).OnFinished();
        UIManager.Instance.Hide("MainLeftBottomUI");
        (UIManager.Instance.GetUI("MainLeftTopUI") as MainLeftTopUI).OnFinished();
        UIManager.Instance.Hide("MainLeftTopUI");
        (UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).OnFinished();
        UIManager.Instance.Hide("MainRightTopUI");
        (UIManager.Instance.GetUI("MainRightBottomUI") as MainRightBottomUI).OnFinished();
        UIManager.Instance.Hide("MainRightBottomUI");
    }

    //Pop up talent menu
    public void OnPressTalentHandler()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressTalent", "all", 1);
        Eventmanager.Instance.AddState(2048);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressTalent", "firstin", 1);
        }

        UIManager.Instance.CreateUI("Loading");
        // Talent data is reloaded first; the talent screen opens only when that load succeeds.
        PlayerDataManager.Instance.currRoledata.playerTechAssets.Load(PlayerDataManager.Instance.currRoledata.serverID,
                                                                      () =>
                                                                      {
                UIManager.Instance.Hide("Loading");
                UIManager.Instance.CreateUI("TechnologyUI");
            },

             delegate(PlayerIOClient.PlayerIOError value)
                                                                          {
                UIManager.Instance.Hide("Loading");
                WarnningUI.AddWarnning(new WarnningStruct(JsonManager.Instance.languageConfigure[490],
                                                          JsonManager.Instance.languageConfigure[608],
                                                          delegate {
                    UIManager.Instance.Hide("WarnningUI");
                },
                                                          null,1,0)
                                       );
            });
    }

    //Pop up role info menu
    public void OnPressRoleInfoHandler()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressRoleInfo", "all", 1);
        Eventmanager.Instance.AddState(2048);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressRoleInfo", "firstin", 1);
        }

        UIManager.Instance.CreateUI("PlayerProfileUI");
        
    }

    /// <summary>
    /// Shared between RefreshReadIcon and LevelPoint; LevelPoint overwrites configure, points and
    /// NeedPoint on each call.
    /// </summary>
    private int TotalPoint;
    private TechnologyConfigure configure;
    private int points;
    private int NeedPoint;

    //Makeup the read icon
    public void RefreshReadIcon()
    {
        // Keeps the largest LevelPoint result across all talent entries in TotalPoint.
        for (int i = 0; i < JsonManager.Instance.technologyConfigure.Count; i++)
        {
            if (TotalPoint < LevelPoint(i))
            {
                TotalPoint = LevelPoint(i);
            }
        }
    }

    /// <summary>
    /// Reads the player's points for the talent at this index (indexes 0 to 6) and works out the
    /// points needed for its next level.
    /// </summary>
    private int LevelPoint(int index)
    {
        configure = JsonManager.Instance.technologyConfigure[index];
        if (index == 0)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Force;
        }
        else if (index == 1)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Aim;
        }
        else if (index == 2)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Spin;
        }
        else if (index == 3)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Trace;
        }
        else if (index == 4)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Time;
        }
        else if (index == 5)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Exp;
        }
        else if (index == 6)
        {
            points = PlayerDataManager.Instance.currRoledata.playerTechAssets.Coins;
        }

        int level = MathHelper.Instance.CalculateTechLevel(configure, points);

        // Below level 1 the next step costs one point.
        if (level < 1)
        {
            NeedPoint = 1;
        }
        else if (level < 19)
        {
            // The step is the gap between the current and previous level thresholds, trimmed so
            // that points plus step do not pass 60; 55 points and a step of 10 give 5.
            NeedPoint = configure.NeedPoints[level] - configure.NeedPoints[level - 1];
            if (points + NeedPoint > 60)
            {
                int cutNum = 60 - points;
                NeedPoint = cutNum;
            }
            else
            {
                NeedPoint = configure.NeedPoints[level] - configure.NeedPoints[level - 1];
            }
        }

        return NeedPoint;
    }

    public void OnPress28PointHandler()
    {

        AnalyticsManager.Instance.CustomEvent("28", "print_lefttop", "all", 1);
        UIManager.Instance.CreateUI("PopUp28PointUI");
    }


}
