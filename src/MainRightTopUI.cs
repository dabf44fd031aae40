/*
 * Drives the main menu's upper-right strip: the coin and cash counters plus the free-cue,
 * half-price-cue and level-gift buttons, each sliding in and out on its own position tween.
 * Rewards enter through the static AddCoinsAndCash, which plays a particle flight and queues the
 * amount. Update waits for a quiet gap and then starts a coroutine that adds the queued amount to
 * the player's stored balance in small steps. Show and RefreshUI decide which offer buttons are
 * visible from the time-limited cue state, and static red-dot flags remember which offers the
 * player has already opened.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class MainRightTopUI : BaseUI
{
    public TweenPosition CoinsTweenPos;
    public TweenPosition CashTweenPos;
    public TweenPosition FreeRewardTweenPos;
    public TweenPosition BuyCueTweenPos;
    public TweenPosition LevelGiftTweenPos;
    public UILabel coinsLabel;
    public UILabel cashLabel;

    private bool visted = false;
    
    public UITexture CoinsFlyIn;
    public UITexture CashFlyIn;
    public UITexture CashFlyFinish;
    public UITexture CoinsFlyFinish;
    public UILabel GotCoinsLabel;
    public UILabel GotCashLabel;
    public Texture2D[] CoinsFlyInArr;
    public Texture2D[] CoinsFlyFinishArr;
    public Texture2D[] CashFlyInArr;
    public Texture2D[] CashFlyFinishArr;
    public TweenAlpha[] GotCoinsTweenAlphaArr;
    public TweenAlpha[] GotCashTweenAlphaArr;
    public TweenPosition GotCoinsTweenPosition;
    public TweenPosition GotCashTweenPosition;
    public GameObject GotCoinsObj;
    public GameObject GotCashObj;
    public GameObject CoinsPanelNodeObj;
    public GameObject CashPanelNodeObj;
    public ParticleSystemMove CoinsParticle;
    public ParticleSystemMove CashParticle;


    /// <summary>
    /// Seconds with no new gain before a queued amount starts counting up, e.g. gains at 0 s and
    /// 1.5 s with the default 2 start one count-up after 3.5 s.
    /// </summary>
    public float AnimatePlayDeltaTime = 2;
    private bool PlayCoinsFlyInAnimate = false;
    private int CoinsFlyInAnimateIndex = 0;

    /// <summary>
    /// Time.time of the latest coin gain; Update compares against it only while
    /// PlayCoinsFlyInAnimate is set, so the initial -1 is never read on its own.
    /// </summary>
    private float CoinsAnimatePlayLastTime = -1;
    private float CashAnimatePlayLastTime = -1;

    private bool PlayCashFlyInAnimate = false;
    private int CashFlyInAnimateIndex = 0;

    /// <summary>
    /// Amounts received but not yet moved into the player's balance; GotCoinsAndCash adds to them
    /// and the Add coroutines drain them.
    /// </summary>
    private long CoinsAdd = 0;
    private int CashAdd = 0;

    /// <summary>
    /// Static gate: Show and WaitForShow call RefreshUI only once this has been set to true
    /// elsewhere.
    /// </summary>
    public static bool IsCuesDataLoadFinish = false;

    public static List<GoldAndDiamondData> GetGoldOrDiamondInfo = new List<GoldAndDiamondData>();

    public Animator CoinsAddAnimator, CashAddAnimator;
    public ParticleSystem CoinsAddPar, CashAddPar;

    public UILabel FreeRewardLabel, BuyLabel;

    public GameObject FreeCueRed, HalfSpriteRed, LevelGiftRed;

    /// <summary>
    /// Static, so they survive this UI being destroyed and recreated; the code here only ever sets
    /// them to false, which keeps a dot hidden once its offer has been opened.
    /// </summary>
    public static bool ShowFreeCueRed = true, SHowHalfPriceCueRed = true, ShowLevelGiftRed = true;

    /// <summary>
    /// First-show path: the same tweens and refresh as the later Show branch, but delayed 0.4
    /// seconds; it then marks the strip visited.
    /// </summary>
    private IEnumerator WaitForShow()
    {
        yield return new WaitForSeconds(0.4f);
        CashTweenPos.PlayForward();
        CoinsTweenPos.PlayForward();
        FreeRewardTweenPos.PlayForward();
        BuyCueTweenPos.PlayForward();
        LevelGiftTweenPos.PlayForward();
        if (IsCuesDataLoadFinish)
        {
            RefreshUI();
        }
        visted = true;
    }
    
    /// <summary>
    /// Starts with no fly textures, hides both "got" labels, and writes the current stored balances
    /// into the counters.
    /// </summary>
    void Start()
    {
        PlayCoinsFlyInAnimate = false;
        PlayCashFlyInAnimate = false;

        NGUITools.SetActive(GotCashObj, false);
        NGUITools.SetActive(GotCoinsObj, false);

        Texture t = null;
        CashFlyFinish.mainTexture = t;
        CashFlyIn.mainTexture = t;
        CoinsFlyFinish.mainTexture = t;
        CoinsFlyIn.mainTexture = t;

        Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
    }

    void Update()
    {
        if(FreeRewardTweenPos.gameObject.activeSelf)
        {                     
            // While the free-reward button is shown, this parses the stored claim time for this
            // server ID and rewrites the countdown text every frame.
            FreeRewardLabel.text = MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.OneDayCountDown(System.DateTime.Parse(PlayerPrefs.GetString("ActivityRewardClaimTime" + PlayerDataManager.Instance.currRoledata.serverID))));
        }

        if(BuyCueTweenPos.gameObject.activeSelf)
        {            
            BuyLabel.text = MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(PopupBestOfferUI.HalfPriceCueId));
        }

        // Debounce: every new gain resets the timestamp, so one count-up covers a burst of gains;
        // the flag is cleared before starting so it fires once.
        if (PlayCoinsFlyInAnimate && Time.time - CoinsAnimatePlayLastTime > AnimatePlayDeltaTime)
        {
            PlayCoinsFlyInAnimate = false;
            CoinsAddAction();
        }
        if (PlayCashFlyInAnimate && Time.time - CashAnimatePlayLastTime > AnimatePlayDeltaTime)
        {
            PlayCashFlyInAnimate = false;
            CashAddAction();
        }
    }

    /// <summary>
    /// One cached wait object reused for every 0.04 second step of both count-ups.
    /// </summary>
    WaitForSeconds waitForSeconds = new WaitForSeconds(0.04f);
    /// <summary>
    /// Moves CashAdd into the stored cash in up to 20 steps while the add effects play. With 1010
    /// pending, each step adds 50 for 20 steps (1000), and the remainder block adds the last 10, so
    /// the full amount lands in about 0.8 seconds.
    /// </summary>
    private IEnumerator AddCash()
    {
        CashAddPar.Play();
        CashAddAnimator.enabled = true;
        AddCashAnimatorsPlay(true);
        int x = 20;
        if (CashAdd / x > 0)
        {
            tempInt = CashAdd / x;
        }
        else
        {
            // Below 20 pending the step size becomes 1 and the step count equals the amount, e.g.
            // 7 pending gives 7 steps of 1.
            x = CashAdd;
            tempInt = 1;
        }
        for (tempI = 0; tempI < x; tempI++)
        {
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash += tempInt;
            CashAdd -= tempInt;

            // Keeps an open reward popup's displayed totals in step with each increment.
            if (UIManager.Instance.ContainsUI("RankGetRewardUI"))
            {
                (UIManager.Instance.GetUI("RankGetRewardUI") as RankGetRewardUI).refreshcoinsandcash();
            }

            yield return waitForSeconds;
        }
        // Adds whatever the even steps left over, including any cash queued while the loop was
        // running.
        if (CashAdd > 0)
        {
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash += CashAdd;
            CashAdd = 0;
        }
        // Puts the counter label back to half scale once the count-up is over.
        cashLabel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        CashAddPar.Stop();
        CashAddAnimator.enabled = false;
        AddCashAnimatorsPlay(false);
        // The reward popup is closed once the counting finishes.
        if (UIManager.Instance.ContainsUI("RankGetRewardUI"))
        {
            UIManager.Instance.GetUI("RankGetRewardUI").Hide();
        }
    }

    /// <summary>
    /// Switches the cash-add animator on or off in whichever of the shop, cue shop and activity
    /// popups are currently open; closed ones are skipped.
    /// </summary>
    private void AddCashAnimatorsPlay(bool enable)
    {
        if (UIManager.Instance.ContainsUI("ShopUI")) {
            (UIManager.Instance.GetUI("ShopUI") as ShopUI).CashAddAni.enabled = enable;
        }
        if (UIManager.Instance.ContainsUI("ShopCuesUI")) {
            (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).CashAddAni.enabled = enable;
        }
        if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
        {
            (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).CashAddAni.enabled = enable;
        }
    }

    /// <summary>
    /// Same stepped count-up as AddCash, but for the long coin total, e.g. 1000 pending gives 20
    /// steps of 50.
    /// </summary>
    private IEnumerator AddCoins()
    {
        CoinsAddPar.Play();
        AddCoinsAnimatorsPlay(true);
        CoinsAddAnimator.enabled = true;
        int x = 20;
        if (CoinsAdd / x > 0)
        {
            tempLong = CoinsAdd / x;
        }
        else
        {
            // Reached only when fewer than 20 coins are pending, so the narrowing cast keeps the
            // value.
            x = (int)CoinsAdd;
            tempLong = 1;
        }
        for (tempI = 0; tempI < x; tempI++)
        {
            // The increment goes straight into the stored player coins, so each step changes the
            // real balance, not just the display.
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins += tempLong;

            if (UIManager.Instance.ContainsUI("RankGetRewardUI"))
            {
                (UIManager.Instance.GetUI("RankGetRewardUI") as RankGetRewardUI).refreshcoinsandcash();
            }

            CoinsAdd -= tempLong;
            yield return waitForSeconds;
        }
        // Folds in the remainder plus any coins queued during the loop.
        if (CoinsAdd > 0)
        {
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins += CoinsAdd;
            CoinsAdd = 0;
        }
        coinsLabel.transform.localScale = new Vector3(0.5f, 0.5f, 0.5f);
        CoinsAddPar.Stop();
        AddCoinsAnimatorsPlay(false);
        CoinsAddAnimator.enabled = false;
        if (UIManager.Instance.ContainsUI("RankGetRewardUI"))
        {
            (UIManager.Instance.GetUI("RankGetRewardUI") as RankGetRewardUI).Hide();
        }
    }

    /// <summary>
    /// Same toggle as for cash, covering two more screens: the box-opening UI and the slot machine
    /// popup.
    /// </summary>
    private void AddCoinsAnimatorsPlay(bool enable)
    {
        if (UIManager.Instance.ContainsUI("ShopUI")) {
            (UIManager.Instance.GetUI("ShopUI") as ShopUI).CoinsAddAni.enabled = enable;
        }
        if (UIManager.Instance.ContainsUI("ShopCuesUI")) {
            (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).CoinsAddAni.enabled = enable;
        }
        if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
        {
            (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).CoinsAddAni.enabled = enable;
        }
        if (UIManager.Instance.ContainsUI("OpenBoxUI")) {
            (UIManager.Instance.GetUI("OpenBoxUI") as OpenBoxUI).CoinsAddAni.enabled = enable;
        }
        if (UIManager.Instance.ContainsUI("PopUpSlotMachineUI"))
        {
            (UIManager.Instance.GetUI("PopUpSlotMachineUI") as PopUpSlotMachineUI).CoinsAddAnimator.enabled = enable;
        }
    }

    private void CashAddAction()
    {
        StartCoroutine(AddCash());
    }

    private void CoinsAddAction()
    {
        StartCoroutine(AddCoins());
    }

    /// <summary>
    /// Kept so Hide can cancel a first-show delay that has not fired yet.
    /// </summary>
    private Coroutine waitForShowCoroutine;
    /// <summary>
    /// The three offer buttons start hidden on every Show, and RefreshUI decides which come back;
    /// the red dots are updated first.
    /// </summary>
    public override void Show()
    {
        FreeRewardTweenPos.gameObject.SetActive(false);
        BuyCueTweenPos.gameObject.SetActive(false);
        LevelGiftTweenPos.gameObject.SetActive(false);

        RefreshRed();

        if (!visted)
        {
            waitForShowCoroutine = StartCoroutine(WaitForShow());
        }
        else
        {
            CashTweenPos.PlayForward();
            CoinsTweenPos.PlayForward();
            FreeRewardTweenPos.PlayForward();
            BuyCueTweenPos.PlayForward();
            LevelGiftTweenPos.PlayForward();
            if (IsCuesDataLoadFinish)
            {
                RefreshUI();
            }
        }
    }

    public override void Hide()
    {
        CoinsTweenPos.PlayReverse();
        CashTweenPos.PlayReverse();
        FreeRewardTweenPos.PlayReverse();
        BuyCueTweenPos.PlayReverse();
        LevelGiftTweenPos.PlayReverse();
        // Stops the pending delayed first show so the strip does not slide back in after being
        // hidden.
        StopCoroutine(waitForShowCoroutine);
    }

    /// <summary>
    /// One-shot hook on the coins tween: when it next finishes, Show runs again and the callback
    /// removes itself through the captured temp.
    /// </summary>
    public void OnFinished()
    {
        EventDelegate temp = null;
        temp = EventDelegate.Add(CoinsTweenPos.onFinished, delegate ()
        {
            Show();
            CoinsTweenPos.RemoveOnFinished(temp);
        });
    }

    public void OnPressCoinsPanel()
    {
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
    }

    public void OnPressCashPanel()
    {
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
    }

    /// <summary>
    /// Acts only while MarkCueUsed on the free cue returns false; it hides the free-cue dot for
    /// good and opens the free-cue popup.
    /// </summary>
    public void OnPressClaimRewardHandler()
    {
        if (!NewTimeLimitCue.Instance.MarkCueUsed(PopupFreeCueUI.FreeCueAssets()))
        {
            ShowFreeCueRed = false;
            RefreshRed();
            UIManager.Instance.CreateUI("PopupFreeCueUI");
            AnalyticsManager.Instance.CustomEvent("number", "press_gift", "all", 1);
        }
    }

    public void OnPressBuyCueHandler()
    {
        SHowHalfPriceCueRed = false;
        RefreshRed();
        UIManager.Instance.CreateUI("PopupBestOfferUI");
    }

    public void OPressBuyLevelGift()
    {
        ShowLevelGiftRed = false;
        RefreshRed();
        PopUpLevelGiftUI.CheckClickToShow();
    }

    public void GotCoinsTweenPositionFinish()
    {
        for (int i = 0; i < GotCoinsTweenAlphaArr.Length; i++)
        {
            GotCoinsTweenAlphaArr[i].PlayReverse();
        }
    }

    public void GotCashTweenPositionFinish()
    {
        for (int i = 0; i < GotCashTweenAlphaArr.Length; i++)
        {
            GotCashTweenAlphaArr[i].PlayReverse();
        }
    }

    /// <summary>
    /// Entry for a reward: each positive amount starts its particle flight from trans, arms the
    /// delayed count-up, resets that currency's quiet-gap timer and is added to the pending total.
    /// Zero or negative amounts are ignored.
    /// </summary>
    public void GotCoinsAndCash(long coins, int cash, Transform trans)
    {
        if (coins > 0)
        {
            PlayCoinsFlyInAnimate = true;

            CoinsAnimatePlayLastTime = Time.time;

            PlayCoinsParticle(trans);

            CoinsAdd += coins;
        }
        if (cash > 0)
        {
            PlayCashParticle(trans);
            PlayCashFlyInAnimate = true;

            CashAnimatePlayLastTime = Time.time;

            CashAdd += cash;
        }
    }

    /// <summary>
    /// Formats the given values into the two counter labels; it does not touch the stored balances.
    /// </summary>
    public void Refresh(long coins, int cash)
    {
        coinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(coins);
        cashLabel.text = MathHelper.Instance.Get888Comma888FormatString(cash);
    }

    /// <summary>
    /// Static entry point used by other screens; if this UI is not currently open, the reward
    /// animation is skipped without error.
    /// </summary>
    public static void AddCoinsAndCash(long coins, int cash, Transform trans = null)
    {
        if (UIManager.Instance.ContainsUI("MainRightTopUI"))
        {
            (UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).GotCoinsAndCash(coins, cash, trans);
        }
    }

    private void PlayCashParticle(Transform startTrans)
    {
        NGUITools.SetActive(CashParticle.gameObject, true);
        // Unlike the coin flight, the cash particle object is switched on before it plays.
        CashParticle.Play(startTrans, CashFlyFinish.transform, 9);
    }

    private void PlayCoinsParticle(Transform startTrans)
    {
        CoinsParticle.Play(startTrans, CoinsFlyFinish.transform, 10);
    }

    /// <summary>
    /// Loop state for the two count-up coroutines, held as fields rather than locals.
    /// </summary>
    private int tempInt = 0;
    private long tempLong = 0;
    private int tempI = 0;

    /// <summary>
    /// Half-price path of RefreshUI. If the cue in use has expired, it switches to cue 400 locally
    /// and asks the room server to change it. It then expires any time-limited cue whose time has
    /// run out and shows the buy button only while the offer's countdown text is non-empty.
    /// </summary>
    private void HalfPriceBuyCue()
    {
        for (int i = 0; i < NewTimeLimitCue.Instance.ExpiredCue.Count; i++)
        {
            if (NewTimeLimitCue.Instance.ExpiredCue[i].Id == PlayerDataManager.Instance.currRoledata.userbase.UsingCue)
            {
                PlayerDataManager.Instance.currRoledata.userbase.UsingCue = 400;
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqChangeCue(400);
                break;
            }
        }

        RefreshBestOffestUI();

        // -1 means there is no half-price offer, in which case button visibility is left as Show
        // set it.
        if (PopupBestOfferUI.HalfPriceCueId != -1)
        {
            if (!NewTimeLimitCue.Instance.CheckCueIsBuy(PopupBestOfferUI.HalfPriceCueId))
            {
                if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(PopupBestOfferUI.HalfPriceCueId)) != "")
                {
                    FreeRewardTweenPos.gameObject.SetActive(false);
                    BuyCueTweenPos.gameObject.SetActive(true);
                }
                else
                {
                    FreeRewardTweenPos.gameObject.SetActive(false);
                    BuyCueTweenPos.gameObject.SetActive(false);
                }
            }
            else
            {
                FreeRewardTweenPos.gameObject.SetActive(false);
                BuyCueTweenPos.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Finds the first usable time-limited cue whose life countdown has reached zero, ends it,
    /// recomputes the half-price offer, and handles at most one cue per call.
    /// </summary>
    private void RefreshBestOffestUI()
    {
        for (int i = 0; i < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; i++)
        {
            if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.CueLifeTimeCountDown(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i])) == "")
            {
                NewTimeLimitCue.Instance.WhenCueLiftTimeIsOver(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i]);
                PopupBestOfferUI.HalfPricCue();
                break;
            }
        }
    }

    /// <summary>
    /// Chooses which offer buttons to show and then places the level gift. If MarkCueUsed on the
    /// free cue returns false, the free-reward button appears only when that cue is not yet bought
    /// and a claim time is stored for this server ID. Otherwise the half-price path decides.
    /// </summary>
    public void RefreshUI()
    {
        if (!NewTimeLimitCue.Instance.MarkCueUsed(PopupFreeCueUI.FreeCueAssets()))
        {
            if (!NewTimeLimitCue.Instance.CheckCueIsBuy(PopupFreeCueUI.CueId))
            {
                if (PlayerPrefs.GetString("ActivityRewardClaimTime" + PlayerDataManager.Instance.currRoledata.serverID) != "")
                {
                    FreeRewardTweenPos.gameObject.SetActive(true);
                    BuyCueTweenPos.gameObject.SetActive(false);
                }
            }
            else
            {
                FreeRewardTweenPos.gameObject.SetActive(false);
                BuyCueTweenPos.gameObject.SetActive(false);
            }
        }
        else
        {
            HalfPriceBuyCue();
        }

        // Resets the level gift to y = -90 before its slide target is chosen, so repeated
        // refreshes do not drift.
        LevelGiftTweenPos.transform.localPosition = new Vector3(LevelGiftTweenPos.transform.localPosition.x, -90, 0);

        // Both branches slide the gift in from x = 600. It stops at -300 when another offer button
        // is showing and at -115 when it is alone, so it does not overlap that button.
        if (FreeRewardTweenPos.gameObject.activeSelf || BuyCueTweenPos.gameObject.activeSelf)
        {
            if (PopUpLevelGiftUI.CheckNeedShow())
            {
                LevelGiftTweenPos.from.x = 600;
                LevelGiftTweenPos.to.x = -300;
                LevelGiftTweenPos.gameObject.SetActive(true);
            }
        }
        else
        {
            if (PopUpLevelGiftUI.CheckNeedShow())
            {
                LevelGiftTweenPos.from.x = 600;
                LevelGiftTweenPos.to.x = -115;
                LevelGiftTweenPos.gameObject.SetActive(true);
            }
        }
    }

    public static CueAsset LimitCue;

    /// <summary>
    /// Only hides dots; a dot whose flag is still true keeps its current state.
    /// </summary>
    private void RefreshRed()
    {
        if (ShowFreeCueRed == false)
        {
            FreeCueRed.SetActive(false);
        }
        if (SHowHalfPriceCueRed == false)
        {
            HalfSpriteRed.SetActive(false);
        }
        if (ShowLevelGiftRed == false)
        {
            LevelGiftRed.SetActive(false);
        }
    }
}
