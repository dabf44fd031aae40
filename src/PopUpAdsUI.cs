/*
 * Shows a random promotional ad with a button that can open the UI it points to. The static
 * PopUpAds loads one random ad and splits its target string into a UI name and a number. It opens
 * the pop-up at once, or after activities are loaded if the target is PopUpActivityUI.
 * OpenPopUpAdsUI shows it only in the "GameStart" scene for players at level 10 or above. The goto
 * button then opens the target with the stored name and number and hides the pop-up. Closing is
 * ignored until the show-in tween finishes, and the UI is destroyed when the hide tween ends.
 */
using UnityEngine;
using System;
using UnityEngine.SceneManagement;


/// <summary>
/// 弹出广告界面
/// </summary>
using System.Collections;

public class PopUpAdsUI : BaseUI
{

    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskTweenAlpha;

    public GameObject GotoButton;

    public UITexture Texture;

    [HideInInspector]
    public string OpenUIName = string.Empty;

    /// <summary>
    /// Set by the show-in tween's finish callback; until then, close presses are ignored.
    /// </summary>
    private bool ShowFinished;

	void Start () {
        // Start runs after OpenPopUpAdsUI assigns OpenUIName in the same call that creates the UI,
        // so the check sees the real value. An empty target hides the goto button.
        if(string.IsNullOrEmpty(OpenUIName))
        {
            NGUITools.SetActive(GotoButton, false);
        }
	}

        
    public override void Show()
        
    {
        // Scales the pop-up in, fades in the mask behind it, and plays a sound.
        ShowIn.PlayForward();
        MaskTweenAlpha.PlayForward();
        AudioManager.Instance.PlaySound(5,0.5f);
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskTweenAlpha.PlayReverse();
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpAdsUI");
    }

    public void PlayShowInFinished()
    {
        ShowFinished = true;
    }

    public void OnPressCloseHandler()
    {
        // Blocks closing partway through the show-in animation.
        if(!ShowFinished)
        {
            return;
        }
        UIManager.Instance.Hide("PopUpAdsUI");
    }

    public void OnPressGotoHandler()
    {
        // Uses the static uiName and num parsed when the ad was chosen, not OpenUIName. For the
        // activity UI the activity id is num - 1; for example "PopUpActivityUI#3" opens activity
        // 2.
        if (uiName == "PopUpActivityUI")
        {
            UIManager.Instance.CreateUI(uiName);
            (UIManager.Instance.GetUI(uiName) as PopUpActivityUI).CreateActivityItem(num - 1);
        }
        else if(uiName == "ShopUI")
        {
            CreateShopUI(uiName, num);
        }
        else
        {
            UIManager.Instance.CreateUI(uiName);
        }
        
        UIManager.Instance.Hide("PopUpAdsUI");
    }

    public static void PopUpAds()
    {
        // A new AdsConfigure replaces the static one on each call; the callback runs once an ad is
        // loaded.
        adsConfigure = new AdsConfigure();

        adsConfigure.LoadOneRandomAd
        (
            (ad) =>
            {
                // Fills the shared static uiName and num that OnPressGotoHandler reads later.
                Analysis(ad.openUI, ref uiName, ref num);

                //PopUpActivityUI 需要特殊处理: 活动除公告外，所加载的数据太多，延时显示有可能在活动未加载出来的情况下，点列表中某个按钮，出现异常
                if (uiName.Equals("PopUpActivityUI"))
                {
                    // The wait runs on UIManager's coroutine host, since a static method has no
                    // MonoBehaviour to start it. Then OpenPopUpAdsUI is called.
                    UIManager.Instance.StartCoroutine(WaitLoadActivity(() =>
                    {
                        OpenPopUpAdsUI(ad);
                    }));
                }
                else
                {
                    OpenPopUpAdsUI(ad);
                }
            }
        );
    }

    private static AdsConfigure adsConfigure;

    private static string uiName;
    private static int num;

    /// <summary>
    /// Checks both flags once per frame and calls the callback on the first frame both are true.
    /// </summary>
    private static IEnumerator WaitLoadActivity(Action callback)
    {
        while (!PopUpActivityUI.IsLoad || !ActivityManager.Instance.ActivitiesPrepared)
            yield return null;

        callback();
    }

    private static void OpenPopUpAdsUI(Advertisement ad)
    {
        // Outside the "GameStart" scene, or below level 10, the ad is dropped without any message.
        if (!SceneManager.GetActiveScene().name.Equals("GameStart"))
        {
            return;
        }

        if (PlayerDataManager.Instance.currRoledata.userbase.Level < 10)
        {
            return;
        }

        UIManager.Instance.CreateUI("PopUpAdsUI");

        PopUpAdsUI popUpAds = UIManager.Instance.GetUI("PopUpAdsUI") as PopUpAdsUI;
        popUpAds.Texture.mainTexture = ad.Tex;
        // OpenUIName only decides whether the goto button shows; navigation uses the static
        // fields.
        popUpAds.OpenUIName = ad.openUI;
    }

    private static void Analysis(string data, ref string UIName, ref int num)
    {
        // Splits at the last '#'; a string without '#' is taken whole as the name with number 0, and
        // a non-numeric suffix makes int.Parse throw.
        int index = data.LastIndexOf("#");
        if (index < 0)
        {
            UIName = data;
            num = 0;
            return;
        }
        UIName = data.Substring(0, index);
        num = int.Parse(data.Substring(index + 1));
    }

    

    private void CreateShopUI(string uiName, int index)
    {
        UIManager.Instance.CreateUI(uiName);

        ShopUI shopUi = UIManager.Instance.GetUI(uiName) as ShopUI;

        // Picks the shop tab: 0 gold, 1 box, 2 diamond, 3 gift. Any other number falls back to
        // gold.
        switch (index)
        {
            case 0:
                shopUi.OnPressGoldHandler();
                break;
            case 1:
                shopUi.OnPressBoxHanlder();
                break;
            case 2:
                shopUi.OnPressDiamondHandler();
                break;
            case 3:
                shopUi.OnPressGiftHanlder();
                break;
            default:
                shopUi.OnPressGoldHandler();
                break;
        }
    }
}
