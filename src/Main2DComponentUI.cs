/*
 * Drives one tile of the horizontal main menu, configured from an entry of JsonManager's
 * main2DMenuConfigure. Show loads that list; CreateUI(index) then sets the lock overlay, title and
 * background texture. The "FBAD" entry becomes a native-ad tile that RefreshAds fills from
 * NativeAdsManager slot 0. A press dispatches on the entry's UIName: match modes set the GameType
 * and open the 3D single-match UI, while other entries open the minigame or offline popup or start
 * Facebook login. Every path that leaves the menu destroys MainCenter2DUI and hides the four
 * corner UIs through ResetMainMenu.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Facebook.Unity;

public class Main2DComponentUI : BaseUI
{
    /// <summary>
    /// Assigned only in Show, so CreateUI, RefreshAds and the press handler need Show to have run
    /// first.
    /// </summary>
    List<Main2DMenuConfigure> configure;
    public UITexture BackGroundSpr;
    public UITexture AdChoiceIcon;
    public UILabel AdChoiceText;
    public UIButton AdChoiceBtn;
    public static Transform DiamondTrans = null;
    /// <summary>
    /// Filled by RefreshAds and opened by OnPressOpenAdChoiceUrl.
    /// </summary>
    private string AdChoiceUrl;
    public UILabel MenuName;
    public UILabel Name_FbAds;
    /// <summary>
    /// Position of this tile's entry in configure; it is also the id under which UIManager tracks
    /// this component.
    /// </summary>
    public int index;
    public GameObject MaskGameObject;
    public GameObject Unlock;
    public UIButton Btn;
    public UITexture UnlockBg;
    public GameObject adObj;
    public TweenPosition AdChoiceTextPos;
    public TweenAlpha AdChoiceTextAlpha;
    bool ShowAdsBackGround;
    public Vector3 Name_8BallPos;
    public Vector3 Name_SnookerPos;
    public Vector3 Name_OfflinePos;
    public Vector3 Name_MiniGamePos;
    public Vector3 Name_SnookerAngle;
    public Color Name_8BallColor;
    public Color Name_SnookerColor;
    public Color Name_OfflineColor;
    public Color Name_MiniGameColor;
    public override void Show()
    {
        configure = JsonManager.Instance.main2DMenuConfigure;
        ShowAdsBackGround = false;
    }

    void Update()
    {
    }

    /// <summary>
    /// Swaps in the ad image only, and does nothing while NativeAdsManager has no ad in slot 0.
    /// </summary>
    public void Refresh()
    {
        if(NativeAdsManager.Instance.GetAds(0) == null)
        {
            return;
        }
        BackGroundSpr.mainTexture = NativeAdsManager.Instance.GetAds(0).Texture;

        ShowAdsBackGround = true;
    }

    /// <summary>
    /// Non-ad tiles return at once. Each call records an impression for slot 0 and copies the
    /// title, image and the AdChoices icon, text and link from that ad.
    /// </summary>
    public void RefreshAds()
    {
        if (!configure[index].UIName.Equals("FBAD")) return;

        if (NativeAdsManager.Instance.GetAds(0) == null)
        {
            return;
        }

        NativeAdsManager.Instance.RecordImpression(0);
        Name_FbAds.text = NativeAdsManager.Instance.GetAds(0).Title;
        BackGroundSpr.mainTexture = NativeAdsManager.Instance.GetAds(0).Texture;
        AdChoiceIcon.mainTexture = NativeAdsManager.Instance.GetAds(0).AdChoiceIcon;
        AdChoiceText.text = NativeAdsManager.Instance.GetAds(0).AdChoicesText;
        AdChoiceUrl = NativeAdsManager.Instance.GetAds(0).AdChoicesLinkUrl;
        ShowAdsBackGround = true;
    }
    #region 创建底部菜单

    public void CreateUI(int index)
    {
        this.index = index;

        // Locked entries show the overlay with the entry's icon and disable the button component,
        // so presses are ignored.
        if(configure[index].Unlock)
        {
            Unlock.SetActive(false);
            Btn.enabled = true;
        }
        else
        {
            Unlock.SetActive(true);
            UnlockBg.mainTexture = Resources.Load<Texture2D>("Texture/Menu/" + configure[index].IconName);
            Btn.enabled = false;
        }

        // Plain menu tiles hide the ad widgets. The title is the language text at the entry's
        // Title key, and only the Offline tile also takes its own label position and colour.
        if (!configure[index].UIName.Equals("FBAD"))
        {
            NGUITools.SetActive(Name_FbAds.gameObject,false);
            NGUITools.SetActive(AdChoiceIcon.gameObject,false);
            NGUITools.SetActive(AdChoiceText.gameObject,false);
            AdChoiceBtn.isEnabled = false;

            if (configure[index].UIName == "8BallPlay")
            {
                MenuName.text = JsonManager.Instance.languageConfigure[configure[index].Title];
            }
            else if (configure[index].UIName == "SnookerPlay")
            {
                MenuName.text = JsonManager.Instance.languageConfigure[configure[index].Title];
            }
            else if(configure[index].UIName == "9BallPlay")
            {
                MenuName.text = JsonManager.Instance.languageConfigure[configure[index].Title];
            }
            else if(configure[index].UIName == "Offline")
            {
                MenuName.text = JsonManager.Instance.languageConfigure[configure[index].Title];
                MenuName.transform.localPosition = Name_OfflinePos;
                MenuName.color = Name_OfflineColor;
            }
            else if(configure[index].UIName == "Minigames")
            {
                MenuName.text = JsonManager.Instance.languageConfigure[configure[index].Title];
            }
        }
        else
        {
            // The ad tile is fixed at 400 by 239. MainCenter2DUI.RestPosition recognises it by
            // this width of 400 and gives it wider spacing, so changing the width changes the
            // layout.
            BackGroundSpr.width = 400;
            BackGroundSpr.height = 239;
            BackGroundSpr.transform.localPosition = new Vector3(0, 52, 0);
            // The menu label is hidden only when an ad is available to supply a title.
            if (NativeAdsManager.Instance.GetAds(0) != null )
            {
                Name_FbAds.text = NativeAdsManager.Instance.GetAds(0).Title;
                NGUITools.SetActive(MenuName.gameObject, false);
            }
        }

        // Every tile loads Texture/Menu/<IconName> here; on the ad tile, RefreshAds later replaces
        // it with the ad image.
        BackGroundSpr.mainTexture = Resources.Load<Texture2D>("Texture/Menu/" + configure[index].IconName);

        if(configure[index].UIName.Equals("FBAD"))
        {
            // The ad tile's background uses a masking material and shows adObj.
            BackGroundSpr.material = Resources.Load<Material>("Material/MainCenterAdsMask");
            NGUITools.SetActive(adObj, true);
        }
        else
        {
            ShowAdsBackGround = true;
            NGUITools.SetActive(adObj, false);
        }

        UIManager.Instance.SetActive(MaskGameObject, false);

    }

    /// <summary>
    /// Ad tile clicks go to NativeAdsManager. Other names are matched with Contains in the order
    /// checked, so a name containing several keys takes the first branch that matches. The three
    /// match modes also notify TutorialLogicHelper with state 6.
    /// </summary>
    public void OnPressOpenUIHandler()
    {
        if(configure[index].UIName.Equals("FBAD"))
        {
            NativeAdsManager.Instance.ClickCallBack(0);
            return;
        }
        if (configure[index].UIName.Contains("8BallPlay"))
        {
            DataManager.Instance.GameType = GameType.SingleOnline8Ball;
            ShowSingleMatchUI();
            TutorialLogicHelper.Instance.ChangeToNextState(6, false);
        }
        else if (configure[index].UIName.Contains("SnookerPlay"))
        {
            DataManager.Instance.GameType = GameType.SingleOnlineSnooker;
            ShowSingleMatchUI();
            TutorialLogicHelper.Instance.ChangeToNextState(6, false);
        }
        else if (configure[index].UIName.Contains("9BallPlay"))
        {
            DataManager.Instance.GameType = GameType.SingleOnLineSidePocket;
            ShowSingleMatchUI();
            TutorialLogicHelper.Instance.ChangeToNextState(6, false);
        }
        else if (configure[index].UIName.Contains("Minigames"))
        {
            OpenMinigameUI();
        }
        else if (configure[index].UIName.Contains("FaceBook"))
        {
            LoginFaceBook(); 
        }
        else if(configure[index].UIName.Contains("Offline"))
        {
            OpenOfflineUI();
        }
    }

    /// <summary>
    /// The 2D menu is destroyed and the panel type switched to 3D before the match UI is created
    /// under Center3D.
    /// </summary>
    void ShowSingleMatchUI()
    {
        UIManager.Instance.DestroyUI("MainCenter2DUI");
        DataManager.Instance.uiPanelType = UIPanelType.UIType_3D;
        UIManager.Instance.CreateUI("MainSingleMatch3DUI", UIManager.Instance.Center3D, true);
       ResetMainMenu();
    }
    #region 去登录Facebook

    /// <summary>
    /// Skipped when FacebookHandler.Instance is null. On login, if MainLeftBottomUI is open, a
    /// reward animation is queued from its FaceBookRewardTrans. Then loginChannel 1 is saved in
    /// PlayerPrefs and the profile is bound with "simplef" plus the Facebook user id.
    /// </summary>
    void LoginFaceBook()
    {
        if (FacebookHandler.Instance != null)
        {
            FacebookHandler.Instance.Login((AccessToken aToken) =>
            {
                if (UIManager.Instance.ContainsUI("MainLeftBottomUI"))
                {
                    GoldAndDiamondData data = new GoldAndDiamondData("MainRightTopUI", 0, 5, (UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI).FaceBookRewardTrans, false, 0);
                    GoldAndDiamongManager.Instance.Add(data);
                }
                    

                PlayerPrefs.SetInt("loginChannel", 1);
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBindProfile("simplef" + aToken.UserId);
            });
        }
    }
    #endregion
    #region 去游戏选择界面

    /// <summary>
    /// The popup is created before the 2D menu is destroyed, and the panel type is then set to
    /// MiniGame.
    /// </summary>
    void OpenMinigameUI()
    {
        UIManager.Instance.CreateUI("PopUpMiniGameUI");
        UIManager.Instance.DestroyUI("MainCenter2DUI");
        DataManager.Instance.uiPanelType = UIPanelType.MiniGame;
        ResetMainMenu();
    }

    /// <summary>
    /// Same sequence as OpenMinigameUI, but for the offline popup.
    /// </summary>
    void OpenOfflineUI()
    {
        UIManager.Instance.CreateUI("PopupOfflineUI");
        UIManager.Instance.DestroyUI("MainCenter2DUI");
        DataManager.Instance.uiPanelType = UIPanelType.Offline;
        ResetMainMenu();
    }

    #endregion

    /// <summary>
    /// Each corner UI gets OnFinished before it is hidden.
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

    /// <summary>
    /// The text's alpha holds the toggle state. At 0, the AdChoices text slides and fades in and
    /// AdChoiceBtn is enabled; otherwise both tweens reverse and the button is disabled.
    /// </summary>
    public void OnPressOpenAdChoiceText()
    {

        if (AdChoiceText.color.a == 0)
        {
            AdChoiceTextPos.PlayForward();
            AdChoiceTextAlpha.PlayForward();
            AdChoiceBtn.isEnabled = true;
        }
        else
        {
            AdChoiceTextPos.PlayReverse();
            AdChoiceTextAlpha.PlayReverse();
            AdChoiceBtn.isEnabled = false;
        }
    }

    public void OnPressOpenAdChoiceUrl()
    {

        // Uses the link stored by the last RefreshAds; before any such call it is unset.
        Application.OpenURL(AdChoiceUrl);
    }
    #endregion
}
/// <summary>
/// One menu entry. UIName selects the tile's behaviour, IconName names a Texture/Menu texture, and
/// Title is a key into languageConfigure. Unlock controls the lock overlay and the sort order, and
/// Channel 1 entries are skipped for Facebook-linked players.
/// </summary>
public class Main2DMenuConfigure
{
    public int Index;
    public string UIName;
    public string IconName;
    public int Title;
    public string TitleEN;
    public bool Unlock;
    public int Channel;
}
