/*
 * Offers one cue at half price. The static HalfPricCue picks the cue, Show fills the panel for it,
 * and Update refreshes the countdown every frame. The buy handler either warns about low cash or
 * asks for confirmation before buying. Hide plays the exit tweens, and PlayHideOutFinished
 * destroys the panel.
 */
using UnityEngine;
using System;

public class PopupBestOfferUI : BaseUI
{
    /// <summary>
    /// Stays -1 until HalfPricCue picks a cue from a non-empty list.
    /// </summary>
    public static int HalfPriceCueId = -1;
    public static CueAsset HalfPriceCue;

    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;

    public UILabel CueName;
    public UILabel timer;
    public UITexture CueTexture;

    public UILabel Force;
    public UILabel Aim;
    public UILabel Spin;
    public UILabel Time;
    public UILabel Trace;

    public UILabel CurrCuePrice;
    public UILabel CueHalfPrice;

    int CueId;
    int price;

    public UIButton BuyBtn;

    public override void Show()
    {
        InitData(HalfPriceCueId);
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

        CueTexture.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + cueID);
        Force.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Force);
        Aim.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Aim);
        Spin.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Spin);
        Time.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Time);
        Trace.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Trace);
        price = cueConfigure.CostCash;
        CurrCuePrice.text = price.ToString();
        // Integer division rounds down: a price of 1999 shows 999 and is checked against 999.
        CueHalfPrice.text = (price / 2).ToString();
    }

    void Update()
    {
        timer.text = string.Format("{0} {1}", JsonManager.Instance.languageConfigure[743], MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(HalfPriceCueId)));
        // Once the countdown text is empty, the buy button is disabled. The isEnabled check keeps
        // it from being set again on every frame.
        if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(HalfPriceCueId)) == string.Empty && BuyBtn.isEnabled)
        {
            BuyBtn.isEnabled = false;
        }
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("PopupBestOfferUI");
    }

    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopupBestOfferUI");
    }

    public void OnPressBuyCueHanlder()
    {
        // Compares the same rounded-down half price that the label shows against the player's
        // cash.
        if (price / 2 > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
        {
            // Not enough cash: the first action opens the shop on the diamond page and hides the
            // warning and ShopCuesUI, while the second action only hides the warning.
            WarnningStruct warnning = new WarnningStruct(JsonManager.Instance.languageConfigure[421]
                , JsonManager.Instance.languageConfigure[245]
                , () =>
                {
                    UIManager.Instance.CreateUI("ShopUI");
                    (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
                    UIManager.Instance.Hide("WarnningUI");
                    UIManager.Instance.Hide("ShopCuesUI");
                }
                , () =>
                {
                    UIManager.Instance.Hide("WarnningUI");
                }
                , 1
                , 0
            );
            WarnningUI.AddWarnning(warnning);
            return;
        }

        // Confirmation text gets the full price, the half price and a fixed "50%".
        WarnningStruct warnningCue = new WarnningStruct(string.Empty
            , string.Format(JsonManager.Instance.languageConfigure[546], price.ToString(), (price / 2).ToString(), "50%")
            , () =>
            {
                AudioManager.Instance.PlaySound(14);
                NewTimeLimitCue.Instance.OnPressBuyBtn(HalfPriceCueId);
                // Disabling the button right after purchase stops a second buy from this panel.
                BuyBtn.isEnabled = false;
                UIManager.Instance.Hide("WarnningUI");
            }
            , () =>
            {
                UIManager.Instance.Hide("WarnningUI");
            }
            , 1
            , 0
        );
        WarnningUI.AddWarnning(warnningCue);
    }
    public static void HalfPricCue()
    {
        if (NewTimeLimitCue.Instance.HalfPriseCueList != null && NewTimeLimitCue.Instance.HalfPriseCueList.Count > 0)
        {
            // The upper bound is exclusive, so the index runs from 0 to Count - 1.
            int index = UnityEngine.Random.Range(0, NewTimeLimitCue.Instance.HalfPriseCueList.Count);

            HalfPriceCueId = NewTimeLimitCue.Instance.HalfPriseCueList[index].Id;
            HalfPriceCue = NewTimeLimitCue.Instance.HalfPriseCueList[index];
        }
    }
}
