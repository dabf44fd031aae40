/*
 * Shows a reward popup for a cue fragment, or for coins alongside a random fragment picture, and
 * then a card with the cue's collected fragments and stats. Init must run first, because it stores
 * the cue, the fragment slice and the coin amount that the later steps read. Show plays the intro
 * tweens and places the panel above OpenBoxUI when that UI is open. CueFragShowFinish then opens
 * the IsClick gate. A tap runs OnPressCloseCueFragHandler, which either pays the coins and
 * destroys the popup after two seconds, or fills the cue card through InitCueFragInfo and slides
 * it in.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpGotFragUI : BaseUI
{
    #region Public Method
    public TweenAlpha MaskTweenAlpha;

    public TweenRotation CueFragRota;
    public TweenScale CueFraScale;
    public TweenScale CueFragShowIn;
    public TweenScale CueFragHideOut;
    public UITexture CueFragTex;
    public UILabel GotFragLabel;
    public GameObject GotCueLabel;
    public UISprite FrageNodeBgTex;//锁

    public TweenScale GetObjScale;//给碎片的过程中，旁边的图
    public TweenAlpha GetObjAlpha;

    public TweenScale CueInfoShowIn;
    public TweenScale CueInfoHideOut;//球杆缩小后消失。
    public UITexture CueTex;//显示曾经获得过杆的信息。

    public UISpriteAnimation sprAni1;
    public UISpriteAnimation sprAni2;
    public UISprite CueAni1;
    public UISprite CueAni2;

    public UILabel CuesName;
    public GameObject SkillIcon1;
    public GameObject SkillIcon2;
    public UISprite CueLevelSpr;
    public UILabel ForceLabel;
    public UILabel AimLabel;
    public UILabel SpinLabel;
    public UILabel TimeLabel;
    public UILabel TraceLabel;
    public Transform Attribute;
    public Transform SKillTrans;
    public UILabel NotGotCueLabel;

    public UISpriteAnimation CuesAni;
    public UISprite CuesEct;
    public TweenAlpha CuesAlpha;

    private CueConfigure cue;
    private bool showCue;
    public Material ParticleMat;

    private long Coins;
    public Transform FragsAndBoxTrans;
    public Transform GoldorDiamondTrans;

    public Animator CueFragsEct;
    public GameObject CueInfoEct;

    #endregion

    public override void Show()
    {
        NGUITools.SetActive(CueInfoEct, false);
        NGUITools.SetActive(CueFragsEct.gameObject, false);

        NGUITools.SetActive(GotCueLabel, false);
        NGUITools.SetActive(GotFragLabel.gameObject, false);
        NGUITools.SetActive(GetObjScale.gameObject, false);
        NGUITools.SetActive(CueInfoShowIn.gameObject, false); 
        NGUITools.SetActive(CueAni1.gameObject, false);
        NGUITools.SetActive(CueAni2.gameObject, false);
        NGUITools.SetActive(sprAni1.gameObject, false);
        NGUITools.SetActive(sprAni2.gameObject, false);


        // The rotation tween is reset to spin from a full 360 degrees on z over half a second, the
        // same duration as the scale tween.
        CueFragRota.duration = 0.5f;
        CueFragRota.from = new Vector3(0, 0, 360);
        CueFraScale.duration = 0.5f;
        CueFraScale.PlayForward();
        CueFragShowIn.PlayForward();
        CueFragRota.PlayForward();
        MaskTweenAlpha.PlayForward();
        AudioManager.Instance.PlaySound(eAudioNameType.UIAwardGot);
        // The panel must draw over OpenBoxUI, so its depth is set one above that panel's;
        // otherwise it goes 100 above PopUpMenuBaseUI.Counts.
        if (UIManager.Instance.ContainsUI("OpenBoxUI"))
            GetComponent<UIPanel>().depth = (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).GetComponent<UIPanel>().depth + 1;
        else
            GetComponent<UIPanel>().depth = PopUpMenuBaseUI.Counts + 100;

        if (UIManager.Instance.ContainsUI("OpenBoxUI"))
            (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).SetDefalutShow();
    }
    /// <summary>
    /// Turns on the fragment effect 0.3 seconds after the side image tweens start.
    /// </summary>
    IEnumerator WaitPlayCueFragEct()
    {
        yield return new WaitForSeconds(0.3f);
        NGUITools.SetActive(CueFragsEct.gameObject, true);
    }
    /// <summary>
    /// 点击获取碎片屏幕是调用
    /// </summary>
    public void OnPressCloseCueFragHandler()
    {
        // IsClick is only set true by CueFragShowFinish and is cleared here, so taps before that
        // call and repeated taps do nothing.
        if (IsClick)
        {
            IsClick = false;
            NGUITools.SetActive(CueFragsEct.gameObject, false);
            CueFragHideOut.PlayForward();
            StartCoroutine(WaitPlayCoinsAni());
        }
    }
    /// <summary>
    /// 点击关闭第一个UI的时候调用
    /// </summary>
    public void OnPressGetObjHandler()
    {
        // The side image only appears when coins are being paid, but the fragment effect is
        // started either way.
        if (Coins > 0)
        {
            NGUITools.SetActive(GetObjScale.gameObject, true);
            GetObjScale.PlayForward();
            GetObjAlpha.PlayForward();
        }
        StartCoroutine(WaitPlayCueFragEct());
    }
    /// <summary>
    /// With coins, the amount is passed to MainRightTopUI.AddCoinsAndCash, and after two seconds
    /// the popup is destroyed without showing the cue card. Without coins, the cue card is built
    /// and shown instead, and the zero-second wait defers that to a later frame.
    /// </summary>
    IEnumerator WaitPlayCoinsAni()
    {
        if (Coins > 0)
        {
            MainRightTopUI.AddCoinsAndCash(Coins, 0, GoldorDiamondTrans);
            yield return new WaitForSeconds(2f);
            PlayHideOutFinished();
        }
        else
        {
            yield return new WaitForSeconds(0.0f);
            InitCueFragInfo();
            // If the fragment view still has any scale, it is snapped to zero so only the cue card
            // stays visible.
            if (CueFragShowIn.transform.localScale.x > 0)
            {
                CueFragShowIn.transform.localScale = Vector3.zero;
            }
            NGUITools.SetActive(CueInfoShowIn.gameObject, true);

            CueInfoShowIn.PlayForward();
        }
    }

    /// <summary>
    /// Needs cue to have been set by Init. The card reuses the fragment texture and passes this
    /// cue's fragment mask from CueFragsManager to the material's _Mask property. It then picks the
    /// progress text by fragment count: four or more uses entry 438, three uses 440 with 1, and
    /// fewer uses 439 with 4 minus the count, so one fragment gives 3.
    /// </summary>
    public void InitCueFragInfo()
    {
        CueTex.mainTexture = CueFragTex.mainTexture;
        CueTex.material.SetInt("_Mask", CueFragsManager.Instance.GetFragsMask(cue.ID));
        if (CueFragsManager.Instance.GetFragsNumber(cue.ID) >= 4)
        {
            NotGotCueLabel.text = JsonManager.Instance.languageConfigure[438];
        }
        else if (CueFragsManager.Instance.GetFragsNumber(cue.ID) == 3)
        {
            NotGotCueLabel.text = string.Format(JsonManager.Instance.languageConfigure[440], 1);//还差一个碎片
        }
        else
        {
            NotGotCueLabel.text = string.Format(JsonManager.Instance.languageConfigure[439], 4 - CueFragsManager.Instance.GetFragsNumber(cue.ID));
        }
        CuesName.text = string.Format(JsonManager.Instance.languageConfigure[cue.Name], JsonManager.Instance.languageConfigure[46]);
        // Moves the skill icons right by the rendered name width, added to their current x rather
        // than to a fixed origin.
        SKillTrans.transform.localPosition = new Vector3(CuesName.width + SKillTrans.transform.localPosition.x, SKillTrans.transform.localPosition.y, 0f);
        CueLevelSpr.spriteName = MathHelper.Instance.GetCuesLevel(cue.ID);
        ForceLabel.text = JsonManager.Instance.GetAttributeStr(cue.Force);
        AimLabel.text = JsonManager.Instance.GetAttributeStr(cue.Aim);
        SpinLabel.text = JsonManager.Instance.GetAttributeStr(cue.Spin); ;
        TimeLabel.text = JsonManager.Instance.GetAttributeStr(cue.Time); ;
        TraceLabel.text = JsonManager.Instance.GetAttributeStr(cue.Trace); ;

        // Color 1 shows only the first skill icon; any other color shows both.
        if (cue.Color == 1)
        {
            NGUITools.SetActive(SkillIcon1, true);
            NGUITools.SetActive(SkillIcon2, false);
        }
        else
        {
            NGUITools.SetActive(SkillIcon1, true);
            NGUITools.SetActive(SkillIcon2, true);
        }
        SetCuesEffectShow(cue.ID);
    }

    public void Init(int cueID, int coins, int fragId, bool fromTheOpenBoxUI)
    {
        CueFragTex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + cueID);
        cue = JsonManager.Instance.findCueByID(cueID);
        Coins = 0;
        // A fragment id of -1 means a coin reward: a random quarter from 0 to 3 is shown and the
        // coins are kept. Any other id leaves Coins at zero.
        if (fragId == -1)
        {
            fragId = Random.Range(0, 4);
            Coins = coins;
        }
        // Shows one quarter of the cue texture; for example, fragment 2 maps to x 0.5 with width
        // 0.25.
        CueFragTex.uvRect = new Rect(fragId * 0.25f, 0, 0.25f, 1);
        if (Coins == 0)
        {
            NGUITools.SetActive(GotFragLabel.gameObject, true);
            GotFragLabel.text = string.Format(JsonManager.Instance.languageConfigure[435], string.Format(JsonManager.Instance.languageConfigure[cue.Name], JsonManager.Instance.languageConfigure[46]));

        }
        else
            NGUITools.SetActive(GotCueLabel, true);


    }

    /// <summary>
    /// Checks the same _Mask value of 15 that SetCuesEffectShow checks, so it depends on
    /// InitCueFragInfo having set the mask first.
    /// </summary>
    public void OnPlayGetCueEct()
    {
        if (CueTex.material.GetInt("_Mask") == 15)
        {
            NGUITools.SetActive(CueInfoEct, true);
        }
    }

    public void OnPressCloseUI()
    {
        CueInfoHideOut.PlayForward();
        MaskTweenAlpha.PlayReverse();
    }

    /// <summary>
    /// Destroys this popup by name, then returns OpenBoxUI to its box view if that UI is open.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpGotFragUI");
        if (UIManager.Instance.ContainsUI("OpenBoxUI"))
            (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).SetBoxUIShow();
    }
    /// <summary>
    /// 显示肯球和直击球的描述信息
    /// </summary>
    public void OnPressFreeButtonHandler()
    {
        // CreateUI must come before GetUI, which fetches the newly made tip so it can be
        // initialised.
        UIManager.Instance.CreateUI("ItemTipsUI", SkillIcon1.transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(631, ItemTipsMode.DOWN);
    }
    public void OnPressLineButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", SkillIcon2.transform, true);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(632, ItemTipsMode.DOWN);
    }

    /// <summary>
    /// 如果是彩色球且是全部碎片集齐则显示按钮的动画
    /// </summary>    
    void SetCuesEffectShow(int cueid)
    {
        // Only cues with Color 3 and a _Mask of 15 get the four animation sprites. For cue 12, the
        // sprites become 12_001 and 12_100, and the animation prefixes become 12_0 and 12_1.
        CueConfigure cuetemp = JsonManager.Instance.findCueByID(cueid);
        if (cuetemp.Color == 3)
        {
            if (CueTex.material.GetInt("_Mask") == 15)
            {
                NGUITools.SetActive(CueAni1.gameObject, true);
                NGUITools.SetActive(CueAni2.gameObject, true);
                NGUITools.SetActive(sprAni1.gameObject, true);
                NGUITools.SetActive(sprAni2.gameObject, true);
                CueAni1.spriteName = cueid.ToString() + "_001";
                CueAni2.spriteName = cueid.ToString() + "_100";

                sprAni1.namePrefix = cueid.ToString() + "_0";
                sprAni2.namePrefix = cueid.ToString() + "_1";
            }
        }
    }
    /// <summary>
    /// 显示球杆片
    /// </summary>
    public void SetActivity_SignInShow()
    {
        CueFragTex.gameObject.SetActive(true);
        CuesEct.gameObject.SetActive(true);
    }

    public void CueFragShowFinish()
    {
        IsClick = true;
    }

    /// <summary>
    /// Starts false, so the fragment cannot be dismissed until CueFragShowFinish runs.
    /// </summary>
    bool IsClick = false;
}
