/*
 * Drives the end-of-match screen. It fills in both players' names, levels and icons and the
 * winner's coin pot, marks the winner or loser, then animates the experience bar and a coin
 * count-down before it reveals the rematch and back buttons and an interstitial ad. Show starts
 * the sequence. InitData waits for the static Exp, plays the reward tweens and sets IsPlay, after
 * which Update advances the bar fill and the coin count-down from one shared start time. Crossing
 * a level schedules WaitShowBattleEndUI, which shows the rematch controls offline or calls
 * WaitLoadUI online. Offline modes do not start either animation in Show.
 */
using UnityEngine;
using System.Collections;
using Protocol;
using UnityEngine.UI;
using System.Collections.Generic;

#region BattleEndUI/控制界面
//对战结果界面

public class BattleEndUI : PopUpMenuBaseUI
{
    public GameObject hearwin1, hearwin2;
    public UISprite barBg, BarTop;


    public GameObject win1, win2;
    public TweenPosition GetBoxPos;
    public UILabel role1level, role1name;
    public UITexture role1Icon;
    public UILabel role2level, role2name;
    public UITexture role2Icon;
    public UILabel ExpReward;
    public static long Coins = 0; //该局获得的金币总数

    public UILabel RematchLabel;
    public Animator WaitRematchAni;
    public GameObject WaitRematch;
    public UILabel WaitRematchLabel;

    public GameObject VipAdd;
    public UISprite VipIcon;
    public UILabel VipLabel;

    public UILabel TotalCoins;
    public GameObject TotalCoinsObj;

    public UIButton RematchObj;
    public GameObject BackObj;

    public GameObject CoinEffect;
    public TweenPosition RewardObjPos;
    public TweenAlpha[] RewardObjAlpha;
    public TweenAlpha[] RematchAlpha;

    public TweenAlpha[] ExpTextAlpha;
    public TweenPosition ExpTextPos;
    public ParticleSystemMove CoinsFlyToWinnerPar;
    public Transform RewardCoinsTrans;
    public TweenPosition RewardVideoNodeTweenPosition;

    public Animator[] IconScaleAnimator;
    public Animator CoinsScaleAnimator;

    public GameObject HideObj;
    /// <summary>
    /// Experience actually awarded after the VIP bonus, recomputed each frame by GetRewardExpValue
    /// from the static Exp.
    /// </summary>
    private long RewardExp = 0;//经验值
    private bool IsPlay = false;
    private bool IsCoinsChange = false;
    private bool IsAddExp = false;
    /// <summary>
    /// Base experience for the match, assigned outside this class; InitData keeps waiting while it
    /// is 0.
    /// </summary>
    public static long Exp=0;
    /// <summary>
    /// Time of the first Update frame with IsPlay set; both the coin count-down and the bar fill
    /// measure elapsed time from it, and nothing here sets it back to -1.
    /// </summary>
    private float LastTime = -1;
    /// <summary>
    /// Coins the winner takes from the pot, computed in InitInfo; shown on the total label, counted
    /// down by CoinsChange and added to weekly winnings by SaveDate.
    /// </summary>
    private long WinnerCoins;
    private bool IsMyWinner;
    private GameObject CreateEffect;
    /// <summary>
    /// Ratio of this pot to a reference pot; CoinsChange drains at 40 times this per second, so any
    /// pot takes Fee/40 seconds to reach zero after the delay.
    /// </summary>
    private float multiple;
    /// <summary>
    /// Lets ExpChange update the level label and CurrLevelTotalExp just once when the bar crosses a
    /// level.
    /// </summary>
    bool IsRefreshLevel = true;
    /// <summary>
    /// Ensures showlevelup schedules WaitShowBattleEndUI at most once.
    /// </summary>
    private bool IsLevelUpStarted = false;
    /// <summary>
    /// Fill rate factor: RewardExp/18 at 30 per second means the whole reward is animated in 0.6 s.
    /// </summary>
    private float multExp;

    /// <summary>
    /// Experience span of the level held when the screen opened; level-up checks keep using it
    /// after ExpChange overwrites GameSceneTopPlayerInfoUI.CurrLevelTotalExp with the next level's
    /// span.
    /// </summary>
    private long CurrDefalutTotalExp = 0;

    /// <summary>
    /// Seconds after LastTime before the bar or the coin count-down starts moving.
    /// </summary>
    private float AnimatePlayDeltaTime = 0.8f;
    float temp = 0;

    public override void Show()
    {
        if (UIManager.Instance.ContainsUI("AngleFinetune"))
            NGUITools.SetActive((UIManager.Instance.GetUI("AngleFinetune") as AngleFinetune).gameObject, false);
        InitInfo();
        WaitRematchAni.enabled = false;
        NGUITools.SetActive(WaitRematch, false);
        NGUITools.SetActive(RematchObj.gameObject, false);
        NGUITools.SetActive(BackObj, false);
        NGUITools.SetActive(this.gameObject, false);
        // The coroutine runs on the UIManager because this GameObject was just deactivated, and
        // Unity cannot run coroutines on an inactive object.
        UIManager.Instance.StartCoroutine(WaitForShow());
        AdmobHelper.Instance.DestroyAds();

        // The reward-video button slides in only when a rewarded video is already loaded.
        if (AdmobHelper.Instance.IsLoadedRewardVide())
        {
            RewardVideoNodeTweenPosition.Play();
        }

        // Only online matches set these flags, so offline games get no coin or experience
        // animation from Update.
        if (DataManager.Instance.GameType!=GameType.Offline8Ball && DataManager.Instance.GameType!=GameType.OffLineSidePocket && DataManager.Instance.GameType!=GameType.OfflineSnooker)
        {
            IsCoinsChange = true;
            IsAddExp = true;
        }
    }

    void InitInfo()
    {
        float Fee;
        //金币计算

        if (DataManager.Instance.SpecialActivityConf.GameFee != 1)
        {
            // The pot is twice the entry fee minus a truncated cut of 5% per GameFee unit: entry
            // 100 and GameFee 2 give 200 - (int)(0.05*2*200) = 180. Fee applies the same cut to
            // the entry fee of singleRoomConfigure8Ball[1].
            WinnerCoins = (RoleMatchingUI.EntryFee * 2) - (int)(0.05f * DataManager.Instance.SpecialActivityConf.GameFee * (RoleMatchingUI.EntryFee * 2));
            Fee = (JsonManager.Instance.singleRoomConfigure8Ball[1].Entryfee * 2) - (int)(0.05f * DataManager.Instance.SpecialActivityConf.GameFee * (JsonManager.Instance.singleRoomConfigure8Ball[1].Entryfee * 2));
        }
        else
        {

            // With GameFee 1 no cut is taken from either value.
            WinnerCoins =RoleMatchingUI.EntryFee*2;
            Fee = JsonManager.Instance.singleRoomConfigure8Ball[1].Entryfee * 2;
        }

        // Long divided by float gives a float ratio; a pot of 180 against a Fee of 90 gives 2.
        multiple = WinnerCoins / Fee;
        TotalCoins.text = "+ " + WinnerCoins;

        role1level.text = PlayerDataManager.Instance.currRoledata.userbase.Level + "";
        role1name.text = PlayerDataManager.Instance.currRoledata.userbase.NickName;
        role2name.text = PlayerDataManager.Instance.netWorkRoledata.userbase.NickName;

        role2level.text = PlayerDataManager.Instance.netWorkRoledata.userbase.Level + "";
        // The starting fill is progress through the current level; a value over 1 is wrapped by
        // subtracting 1, so 120/100 becomes 0.2.
        BarTop.fillAmount = (float)GameSceneTopPlayerInfoUI.CurrLevelExp / (float)GameSceneTopPlayerInfoUI.CurrLevelTotalExp;

        if (BarTop.fillAmount > 1)
        {
            BarTop.fillAmount--;
        }

        CurrDefalutTotalExp = GameSceneTopPlayerInfoUI.CurrLevelTotalExp;//当前等级代表经验值

        // Textures are assigned in the callbacks passed to LoadIcon, not when LoadIcon returns.
        PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl, (Texture2D icon) =>
        {
            role1Icon.mainTexture = icon;
        });

        PlayerDataManager.Instance.netWorkRoledata.LoadIcon(PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl, (Texture2D icon) =>
        {
            role2Icon.mainTexture = icon;
        });
        VipIcon.spriteName = MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip) + "";
        StartCoroutine(vipicon());
    }

    /// <summary>
    /// Steps the alpha argument of the VIP icon color from 0 to 254, one step per wait of at least
    /// 0.01 s, so the run lasts at least 2.55 s.
    /// </summary>
    IEnumerator vipicon()
    {
        int i = 0;
        while (i < 255)
        {
            yield return new WaitForSeconds(0.01f);
            VipIcon.color = new Color(255, 255, 255, i);
            i++;
        }

    }

    IEnumerator WaitForShow()
    {

        // If the screen is not yet registered with UIManager, this waits a single frame, not until
        // it is registered.
        if ((!UIManager.Instance.ContainsUI("BattleEndUI")))
        {

           yield return null;
        }
        NGUITools.SetActive(this.gameObject, true);
        if (DataManager.Instance.GameType != GameType.Offline8Ball && DataManager.Instance.GameType != GameType.OfflineSnooker && DataManager.Instance.GameType != GameType.OffLineSidePocket)
            StartCoroutine("InitData");
       
        // Winner markers and sound are set in every mode, after activation.
        WaitShowWinnerIcon();
    }

    public void ShowInfo()
    {
        if(DataManager.Instance.GameType!=GameType.Offline8Ball && DataManager.Instance.GameType!=GameType.OfflineSnooker && DataManager.Instance.GameType!=GameType.OffLineSidePocket)
             StartCoroutine("WaitShowInfo");
    }

    public IEnumerator WaitShowInfo()
    {
        yield return new WaitForSeconds(1);
    }
   
    void Update()
    {
        if (IsPlay)
        {
            if (LastTime < 0) LastTime = Time.time;
            if (IsAddExp)
            {
                GetRewardExpValue();                
            }
            if (IsCoinsChange)
            {
                CoinsChange();
            }
            // Playback stops once both the bar fill and the coin count-down have cleared their own
            // flags.
            if (!IsAddExp && !IsCoinsChange)
            {
                IsPlay = false;
            }
        }
    }

    void CoinsChange()
    {
        // Drains the pot at 40*multiple coins per second after the 0.8 s delay: a pot of 180 with
        // multiple 2 drains at 80 per second and reaches 0 at 0.8 + 2.25 = 3.05 s after LastTime.
        long Coins = WinnerCoins - (long)((Time.time - LastTime - AnimatePlayDeltaTime) * 40 * multiple);

        // At zero it clears the label and the flag, which also releases the wait in WaitShowAds,
        // then schedules the rematch controls and an ad.
        if (Coins <= 0)
        {
            StartCoroutine(WaitShowRematch());//不能播放结算时再显示
          
            TotalCoins.text = "";
            IsCoinsChange = false;
            ShowAds();
        }
        else
        {
            TotalCoins.text = Coins + "";
        }



    }

    IEnumerator WaitShowRematch()
    {
        // Runs 0.3 s after the count-down ends online, or from WaitShowBattleEndUI offline.
        // Offline games keep the waiting panel hidden. AI matches, and matches where
        // GameSceneLeftTopUI.IsExit is set, show it with language text 714 and a disabled rematch
        // button. Other online matches leave it hidden.
        yield return new WaitForSeconds(0.3f);

        //离线模式不显示
        if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket)
        {
            NGUITools.SetActive(WaitRematch, false);
        }
        else if (NewGameManager.Instance.PlayWithAI || GameSceneLeftTopUI.IsExit)
        {
            SetWaitReMatchUIShow(JsonManager.Instance.languageConfigure[714], false);//无法重赛
        }

        // Fades the reward row, swaps the coin total for the rematch and back buttons, and queues
        // an interstitial after 0.1 s.
        for (int i = 0; i < RewardObjAlpha.Length; i++)
        {
            RewardObjAlpha[i].PlayForward();
        }

        TotalCoinsObj.SetActive(false);

        NGUITools.SetActive(RematchObj.gameObject, true);

        NGUITools.SetActive(BackObj, true);



        StartCoroutine(WaitShowAds(0.1f));

    }
    public void ads()
    {
    }

    void CreateCoinsEffect()
    {
    }

    void ExpChange()
    {

        // Nothing moves during the first 0.8 s after LastTime.
        if (Time.time - LastTime < AnimatePlayDeltaTime)
            return;

        // Level-up branch. With level exp 80 of 100 and a reward of 50, 20 is needed to fill the
        // level and 30 is left over; with multExp 50/18 the animated amount grows by about 83 per
        // second.
        if ((GameSceneTopPlayerInfoUI.CurrLevelExp + RewardExp) >= CurrDefalutTotalExp)
        {
            long tempCurrDefalutTotalExp = CurrDefalutTotalExp - GameSceneTopPlayerInfoUI.CurrLevelExp;

            long temp = RewardExp - tempCurrDefalutTotalExp;

            int exp = (int)((Time.time - LastTime - AnimatePlayDeltaTime) * 30 * multExp);

            // Once the animated amount covers the 20 needed, the level label and the next level's
            // span are set once. The bar then shows exp1 over the new span until exp1 reaches the
            // 30 overflow, where it stops and clears IsAddExp.
            if (exp >= tempCurrDefalutTotalExp)
            {
                if (IsRefreshLevel)
                {
                    role1level.text = (GameSceneTopPlayerInfoUI.CurrRoleLevel + 1) + "";
                    GameSceneTopPlayerInfoUI.CurrLevelTotalExp = MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level + 1)
                         - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level);
                    IsRefreshLevel = false;

                }

                int exp1 = (int)((Time.time - LastTime - AnimatePlayDeltaTime) * 30 * multExp);

                if (exp1 >= temp)
                {
                    BarTop.fillAmount = (float)temp / (float)GameSceneTopPlayerInfoUI.CurrLevelTotalExp;
                    IsAddExp = false;
                }
                else
                {
                    BarTop.fillAmount = (float)exp1 / (float)GameSceneTopPlayerInfoUI.CurrLevelTotalExp;
                }
            }
            else
            {
                // Before the level fills, the bar rises from the starting exp over the current
                // span.
                BarTop.fillAmount = (float)(GameSceneTopPlayerInfoUI.CurrLevelExp + exp) / (float)GameSceneTopPlayerInfoUI.CurrLevelTotalExp;
            }

            // Any fill over 1 is wrapped back by subtracting 1.
            if (BarTop.fillAmount > 1)
                BarTop.fillAmount -= 1;
        }
        else
        {
            // No level-up: the bar fills from the starting exp by the animated amount, capped at
            // RewardExp, over the original span, and stops there.
            int exp = (int)((Time.time - LastTime - AnimatePlayDeltaTime) * 30 * multExp);
            if (exp >= RewardExp)
            {
                BarTop.fillAmount = (float)(GameSceneTopPlayerInfoUI.CurrLevelExp + RewardExp) / (float)CurrDefalutTotalExp;
                if (BarTop.fillAmount > 1)
                    BarTop.fillAmount -= 1;
                IsAddExp = false;
            }
            else
            {
                BarTop.fillAmount = (float)(GameSceneTopPlayerInfoUI.CurrLevelExp + exp) / (float)CurrDefalutTotalExp;
                if (BarTop.fillAmount > 1)
                    BarTop.fillAmount -= 1;
            }
        }
        // Runs on every frame of the fill, so the level-up follow-up is scheduled on the first
        // frame past the delay.
        showlevelup();
    }

    void WaitShowWinnerIcon()
    {
        // The winner is decided by comparing the local player's server ID with the match winner
        // ID.
        if (PlayerDataManager.Instance.currRoledata.serverID.Equals(DataManager.Instance.winnerID))
        {
            IsMyWinner = true;
            // WinCount counts local wins; GetInt yields 0 when the key is absent.
            PlayerPrefs.SetInt("WinCount", PlayerPrefs.GetInt("WinCount") + 1);

            NGUITools.SetActive(hearwin1, true);
            NGUITools.SetActive(hearwin2, false);

            NGUITools.SetActive(win1, true);
            NGUITools.SetActive(win2, false);

            AudioManager.Instance.PlaySound(7);
            // Only wins add the pot to weekly winnings.
            SaveDate();

        }
        else
        {
            IsMyWinner = false;


            NGUITools.SetActive(win1, false);
            NGUITools.SetActive(win2, true);


            NGUITools.SetActive(hearwin1, false);
            NGUITools.SetActive(hearwin2, true);

            AudioManager.Instance.PlaySound(8);

        }


    }



    void SaveDate()
    {
        // Weekly winnings roll over. Within the same week the pot is added to Winnings1. In a new
        // week the previous week moves to Week2/Winnings2 and Winnings1 restarts at this pot. Only
        // the in-memory userbase is changed here.
        if (PlayerDataManager.Instance.currRoledata.userbase.Week1 == WorldRankManager.Instance.GetThisWeekNumber())
        {
            //只加分
            PlayerDataManager.Instance.currRoledata.userbase.Winnings1 += WinnerCoins;
        }
        else
        {
            //记录第二周
            PlayerDataManager.Instance.currRoledata.userbase.Week2 = PlayerDataManager.Instance.currRoledata.userbase.Week1;
            PlayerDataManager.Instance.currRoledata.userbase.Winnings2 = PlayerDataManager.Instance.currRoledata.userbase.Winnings1;
            //重置第一周
            PlayerDataManager.Instance.currRoledata.userbase.Week1 = WorldRankManager.Instance.GetThisWeekNumber();
            PlayerDataManager.Instance.currRoledata.userbase.Winnings1 = WinnerCoins;
            
        }
    }

    public void OnPressBackHandler()
    {
        SetRewardActivityStartTime();
        // Expired time-limited cues are collected first. Each is then passed to
        // WhenCueLiftTimeIsOver, and the half-price offer is triggered once if any expired.
        List<CueAsset> lifetimeCues=new List<CueAsset>();
        if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList!=null)
        {
            for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count;i++)
            { 
                // Cues with LifeTime 0 or less are skipped; others expire LifeTime minutes after
                // GotTime, compared with server time in ticks.
                if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].LifeTime>0)
                {
                    if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].GotTime.AddMinutes(PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].LifeTime).Ticks < TimeManager.Instance.ServerTime.Ticks)
                    {
                        lifetimeCues.Add(PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i]);
                    }
                }
            }
        }
        if (lifetimeCues.Count>0)
        {
            for (int i = 0; i < lifetimeCues.Count;i++ )
            {

                NewTimeLimitCue.Instance.WhenCueLiftTimeIsOver(lifetimeCues[i]);
            }
            PopupBestOfferUI.HalfPricCue();
        }
        // Against a human online, the room session is told the rematch is declined before leaving.
        if (DataManager.Instance.GameType!=GameType.Offline8Ball && DataManager.Instance.GameType!=GameType.OfflineSnooker && !NewGameManager.Instance.PlayWithAI && DataManager.Instance.GameType!=GameType.OffLineSidePocket)
        {
            PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqReMatch(false));
        }
        // Leaving during the matching activity logs an analytics event and swaps that state for
        // the token activity.
        if (Eventmanager.Instance.OnState(Eventmanager.EventType.matchingActivity))
        {
            AnalyticsManager.Instance.CustomEvent("number", "pressBack", "all");
            Eventmanager.Instance.RemoveState(Eventmanager.EventType.matchingActivity);
            Eventmanager.Instance.AddState(Eventmanager.EventType.tokenActivity);
        }
        // The callback passed to LoadScene sets BackFromBattleAndNotShowAds.
        GameScenesManager.Instance.LoadScene("GameStart", 
            delegate
            {
                DataManager.Instance.BackFromBattleAndNotShowAds = true;
            });

        if (UIManager.Instance.ContainsUI("PopUpUnlockCues"))
        {
            (UIManager.Instance.GetUI("PopUpUnlockCues") as PopUpUnlockCues).Hide();
        }
    }

    void showlevelup()
    {
        if (!IsLevelUpStarted && UIManager.Instance.ContainsUI("BattleEndUI") && ((GameSceneTopPlayerInfoUI.CurrLevelExp + RewardExp) >= CurrDefalutTotalExp))
        {
            IsLevelUpStarted = true;
            StartCoroutine(WaitShowBattleEndUI());
        }
    }

    IEnumerator InitData()
    {
        // Checks every frame until the static Exp is set; while it stays 0 the reward animation
        // never starts.
        while (Exp == 0)
        {
            yield return null;
        }
        RewardObjPos.PlayForward();
        for (int i = 0; i < ExpTextAlpha.Length; i++)
        {
            ExpTextAlpha[i].PlayForward();
        }
        ExpTextPos.PlayForward();
        
        
            // When the reward row finishes sliding, the particle mover sends coins to the winner's
            // icon, passing 10, and IsPlay starts the frame-driven animations in Update.
            RewardObjPos.AddOnFinished(new EventDelegate.Callback(() =>
            {
                if (IsMyWinner)
                {
                    CoinsFlyToWinnerPar.Play(RewardCoinsTrans, role1Icon.transform, 10);
                }
                else if (RewardCoinsTrans != null && role2Icon != null && CoinsFlyToWinnerPar != null)
                {
                    CoinsFlyToWinnerPar.Play(RewardCoinsTrans, role2Icon.transform, 10);
                }
                IsPlay = true;
            }));
        
        
    }

    void GetRewardExpValue()
    {




        // Runs every frame while IsAddExp is set, so the reward and labels are recomputed before
        // ExpChange advances the bar. Technology entry 5 only controls the bonus badge; RewardExp
        // depends on Exp and the VIP bonus alone.
        TechnologyConfigure config = JsonManager.Instance.technologyConfigure[5];
        int techid = MathHelper.Instance.CalculateTechLevel(config,PlayerDataManager.Instance.currRoledata.playerTechAssets.Exp);

        int vipLevel = MathHelper.Instance.GetVipLevel(PlayerDataManager.Instance.currRoledata.userbase.Vip);
        // vipConfigure is indexed by vipLevel - 1, so GetVipLevel must return at least 1.
        VipLabel.text = "x" + JsonManager.Instance.vipConfigure[vipLevel - 1].ExpBonus;


        if (config.Effect[techid] <= 0)
        {
            Expobj.gameObject.SetActive(false);
            if (vipLevel > 1)
            {
                // VIP levels above 1 multiply Exp by ExpBonus and round half up: Exp 33 with bonus
                // 1.5 gives (long)(49.5 + 0.5) = 50.
                RewardExp = (long)(Exp * JsonManager.Instance.vipConfigure[vipLevel - 1].ExpBonus + 0.5f);
                ExpReward.text = JsonManager.Instance.languageConfigure[119] + " x " + ((int)(Exp * JsonManager.Instance.vipConfigure[vipLevel - 1].ExpBonus + 0.5f));
                VipAdd.gameObject.SetActive(true);
                VipAdd.transform.localPosition = Expobj.transform.localPosition;
            }
            else
            {
                RewardExp = Exp;
                ExpReward.text = JsonManager.Instance.languageConfigure[119] + " x " + Exp;
                VipAdd.gameObject.SetActive(false);
            }

        }
        else
        {
            Expobj.gameObject.SetActive(true);
            // Shows the technology effect as 40 percent per unit: an effect of 0.5 shows x20 %.
            ExpAddition.text = "x" + config.Effect[techid] * 0.4f * 100 + " %"; ;
            if (vipLevel > 1)
            {
                VipAdd.gameObject.SetActive(true);
                RewardExp = (long)(Exp * JsonManager.Instance.vipConfigure[vipLevel - 1].ExpBonus + 0.5f);
                ExpReward.text = JsonManager.Instance.languageConfigure[119] + " x " + ((int)(Exp * JsonManager.Instance.vipConfigure[vipLevel - 1].ExpBonus + 0.5f));
            }
            else
            {
                RewardExp = Exp;
                VipAdd.gameObject.SetActive(false);
                ExpReward.text = JsonManager.Instance.languageConfigure[119] + " x " + Exp;
            }
        }
        multExp = RewardExp / 18f;
        ExpChange();

    }

    /// <summary>
    /// 隐藏经验
    /// </summary>
    public void HideExpText()
    {

        for (int i = 0; i < ExpTextAlpha.Length; i++)
        {
            ExpTextAlpha[i].PlayReverse();
        }
    }

    public void ShowGetBox()
    {
        GetBoxPos.gameObject.SetActive(true);
        GetBoxPos.PlayForward();
        StartCoroutine(WaitHideBox(2));//2秒后隐藏
    }

    IEnumerator WaitHideBox(float timer)
    {
        yield return new WaitForSeconds(timer);
        GetBoxPos.PlayReverse();
    }

    public GameObject Expobj;
    public UILabel ExpAddition;
    public void OnPressReMatchHandler()
    {
        if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket)
        {
            //离线模式就重新开始
            if (DataManager.Instance.GameType == GameType.Offline8Ball)
            {



                GameScenesManager.Instance.Start8BallOffLineMode();
            }
            else if (DataManager.Instance.GameType == GameType.OfflineSnooker)
            {
                GameScenesManager.Instance.StartSnookerOffLineMode(true);
            }
            else if (DataManager.Instance.GameType == GameType.OffLineSidePocket)
            {
                GameScenesManager.Instance.Start9BallOffLineMode();
            }
        }
        else
        {
            //如果入场费比玩家拥有的金币多则不让玩家重赛
            if (RoleMatchingUI.EntryFee > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins)
            {
                // Online, the rematch request is sent only when the player's coins cover EntryFee.
                // Otherwise a warning with language text 522 is queued, and both of its callbacks
                // just hide WarnningUI.
                WarnningStruct wa = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[522], delegate
                {
                    UIManager.Instance.Hide("WarnningUI");
                }, delegate
                {
                    UIManager.Instance.Hide("WarnningUI");
                }, 1, 0);
                WarnningUI.AddWarnning(wa);
            }
            else
            {

                // After the request, the rematch button is disabled and the waiting panel shows
                // language text 716.
                PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqReMatch(true));
                SetWaitReMatchUIShow(JsonManager.Instance.languageConfigure[716], false);
            }
        }
    }

    public void SetWaitReMatchUIShow(string str, bool RematchBtnState)
    {
        NGUITools.SetActive(WaitRematch, true);
        // One flag drives the label color (white, or grey at 165/255), the button's enabled state
        // and the waiting animation.
        if (RematchBtnState)
            RematchLabel.color = Color.white;
        else
            RematchLabel.color = new Color(165 / 255f, 165 / 255f, 165 / 255f, 1);

        WaitRematchLabel.text = str;
        RematchObj.isEnabled = RematchBtnState;
        WaitRematchAni.enabled = RematchBtnState;

        
    }


    public static IEnumerator WaitShowBattleEndUI()
    {
        // Static, so it needs no instance. After 2 s it creates BattleEndUI if it is missing, then
        // offline runs WaitShowRematch on the UIManager and online hands over to WaitLoadUI.
        yield return new WaitForSeconds(2);
        if (!UIManager.Instance.ContainsUI("BattleEndUI"))
        {
            UIManager.Instance.CreateUI("BattleEndUI");
        }
        if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket)
        {
            yield return UIManager.Instance.StartCoroutine((UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).WaitShowRematch());
        }
        else
        {
            (UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).WaitLoadUI();
        }
    }

    public void RewardVedioButtonOnPressHandler()//看广告获取奖励
    {
        AdmobHelper.Instance.ShowRewardVideoAd();
    }
    
    IEnumerator one() {
        yield return new WaitForSeconds(1);
    }  

    

    public void WaitLoadUI()
    {
        // When the reward crosses the level and PopUpLevelUpUI.Level is nonzero, the level-up
        // popup is created once; one() only waits and does not delay the lines after it. With
        // Level 0, or with no reward, the coin count-down restarts. A nonzero reward that stays
        // within the level starts nothing here.
        if (RewardExp != 0)
        {//当领取奖励扽,是否升级
            if ((GameSceneTopPlayerInfoUI.CurrLevelExp + RewardExp) >= CurrDefalutTotalExp)
            {

                if (PopUpLevelUpUI.Level != 0)
                {

                    if (!UIManager.Instance.ContainsUI("PopUpLevelUpUI"))
                    {
                        StartCoroutine(one());
                        UIManager.Instance.CreateUI("PopUpLevelUpUI");
                        (UIManager.Instance.GetUI("PopUpLevelUpUI") as PopUpLevelUpUI).IsOpenUnlockUI(); 
                    }
                }
                else
                {
                    IsPlay = true;
                    IsCoinsChange = true;
                }
            }
        }
        else
        {
            IsPlay = true;
            IsCoinsChange = true;
        }
    }


    void SetRewardActivityStartTime()
    {
        // Only for logged-in players.
        if (DataManager.Instance.LoginState != LoginType.IN)
        {
            return;
        }
        if (!NewTimeLimitCue.Instance.CheckCueIsBuy(PopupFreeCueUI.CueId))
        {
            // While the free cue is not bought, the server time is stored under a per-player key
            // only the first time.
            if (PlayerPrefs.GetString("ActivityRewardClaimTime" + PlayerDataManager.Instance.currRoledata.serverID, string.Empty) == string.Empty)
            {
                PlayerPrefs.SetString("ActivityRewardClaimTime" + PlayerDataManager.Instance.currRoledata.serverID, TimeManager.Instance.ServerTime.ToString());
            }
        }
        if (PlayerDataManager.Instance.currRoledata.userbase.Fb || DataManager.Instance.LoginChannel == 1)
        {

            // For Facebook players or LoginChannel 1, the per-player FriendInvite key is created
            // with 0 when absent, with -1 as the not-found default.
            if (PlayerPrefs.GetInt("FriendInvite" + PlayerDataManager.Instance.currRoledata.serverID, -1) == -1)
            {

                PlayerPrefs.SetInt("FriendInvite" + PlayerDataManager.Instance.currRoledata.serverID, 0);
            }
        }
    }

    public void ShowAds()
    {
        StartCoroutine(WaitShowAds(0.5f));
    }

    IEnumerator WaitShowAds(float timer)
    {
        // Holds the interstitial while the unlock-cues popup is showing, the coin count-down is
        // running or a cue purchase is in progress, then waits the given delay.
        while (PopUpUnlockCues.IsShowUI || IsCoinsChange || UnlockCuesItem.IsBuy)
            yield return null;
        yield return new WaitForSeconds(timer);
        InterstitialAdsManager.Inastance.Show();
    }
}

#endregion
