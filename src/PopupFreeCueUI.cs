/*
 * Presents one fixed free cue, id CueId, with its stats, and sends the player to the friend panel
 * or a Facebook login popup on receive. Awake records the limit-time badge's starting x so that
 * each InitData places it relative to that start. The PlayTweenScale methods each start one group
 * of tweens. FreeCueAssets builds the CueAsset record for this cue stamped with the server time.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopupFreeCueUI : BaseUI
{
    public static int CueId = 36;
    public static List<CueAsset> CueAssets = new List<CueAsset>();

    public TweenScale ShowIn;
    public TweenScale HideOut;

    public TweenScale TweenScale1;
    public TweenScale TweenScale2;
    public TweenPosition TweenPos2;
    public TweenAlpha TweenLabelAlpha1;

    public TweenScale TweenScale3;
    public TweenScale TweenScale4;
    public TweenPosition TweenPos4;
    public TweenAlpha TweenLabelAlpha2;
    public TweenAlpha MaskAlpha;

    public UILabel CueName;
    public UITexture CueTexture;

    public UILabel Force;
    public UILabel Aim;
    public UILabel Spin;
    public UILabel Time;
    public UILabel Trace;

    public GameObject Limit_Time;

    public UISprite CueLevel;

    private float LimitTimeStartX;

    void Awake()
    {
        // Keeping the original x stops repeated Show calls from moving the badge further each
        // time.
        LimitTimeStartX = Limit_Time.transform.localPosition.x;
    }

    public override void Show()
    {
        InitData(CueId);
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
    }

    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    void InitData(int cueID)
    {
        CueConfigure cueConfigure = JsonManager.Instance.findCueByID(cueID);
        CueName.text = string.Format(JsonManager.Instance.languageConfigure[cueConfigure.Name], JsonManager.Instance.languageConfigure[46]);

        // Puts the badge just after the name: a start x of 100 and a name 180 wide give 290.
        Limit_Time.transform.localPosition = new Vector3(LimitTimeStartX + CueName.width + 10, Limit_Time.transform.localPosition.y, 0);

        CueLevel.spriteName = MathHelper.Instance.GetCuesLevel(cueID);

        CueTexture.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + cueID);
        Force.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Force);
        Aim.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Aim);
        Spin.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Spin);
        Time.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Time);
        Trace.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Trace);
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopupFreeCueUI");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopupFreeCueUI");
    }

    public void OnPressReceiveCueHanlder()
    {
        if (PlayerPrefs.GetInt("FirstInvite",0) == 0)
        {
            PlayerPrefs.SetInt("FirstInvite", 1);
        }
        AnalyticsManager.Instance.CustomEvent("number", "enter_friend", "all", 1);
        // Facebook users, or login channel 1, go straight to the friend panel, but only if
        // MainLeftBottomUI exists. Everyone else gets the login popup.
        if (PlayerDataManager.Instance.currRoledata.userbase.Fb || DataManager.Instance.LoginChannel == 1)
        {
            if (UIManager.Instance.ContainsUI("MainLeftBottomUI"))
            {
                (UIManager.Instance.GetUI("MainLeftBottomUI") as MainLeftBottomUI).OnPressFriendHandler();
            }
        }
        else
        { 
           UIManager.Instance.CreateUI("PopupFaceBookLoginUI");
        }

        // Runs on both paths, so the popup always hides after receive.
        OnPressCloseHandler();
    }
    public void PlayTweenScale1()
    {
        TweenScale1.PlayForward();
    }

    public void PlayTweenScale2()
    {
        TweenScale2.PlayForward();
        TweenPos2.PlayForward();
        TweenLabelAlpha1.PlayForward();
    }

    public void PlayTweenScale3()
    {
        TweenScale3.PlayForward();
    }

    public void PlayTweenScale4()
    {
        TweenScale4.PlayForward();
        TweenPos4.PlayForward();
        TweenLabelAlpha2.PlayForward();
    }

    /// <summary>
    /// Each call makes a new record with zero uses and GotTime taken from the current server time.
    /// </summary>
    public static CueAsset FreeCueAssets()
    {
        CueAsset asset = new CueAsset()
        {
            GotTime = TimeManager.Instance.ServerTime,
            Id = CueId,
            UsedTimes = 0,
            LifeTime = 2880
        };

        return asset;
    }

}
