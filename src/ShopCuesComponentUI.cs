/*
 * Fills and drives one cue row in the cue shop list. CreateCueInShopCuesUI loads the cue's config
 * by id and writes its stats, name, price and texture. It then looks the id up in the time-limited
 * and half-price lists, and finally SetPageOnclickShow shows or hides widgets according to the
 * ShopCuesUI page. Update then ticks the limit or half-price countdown each frame; when a timer
 * runs out it notifies NewTimeLimitCue, reopens the shop on page 3 and refreshes the top-right
 * panel. The press handlers open confirmation dialogs through WarnningUI and send buy, use, repair
 * or coin-to-cash requests through the session's MyRoom. They share the cue config, the two flags
 * and the two CueAsset entries set during a fill, so a fill must come before Update or any handler
 * reads them.
 */
using Protocol;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

/// <summary>
/// Each call to CreateCueInShopCuesUI overwrites the per-cue fields, so they always describe the
/// cue filled last.
/// </summary>
public class ShopCuesComponentUI : BaseUI
{
    public static int Cueid;
    /// <summary>
    /// Id of the cue shown in this row; Update, every handler and the server requests read it.
    /// </summary>
    public int cueid;
    /// <summary>
    /// Index into shopCuesUI.Mats that picks this row's material, which SetCueMask later writes to.
    /// </summary>
    public int index;
    public int realIndex;

    public UILabel ForcePoint;
    public UILabel AimPoint;
    public UILabel SpinPoint;
    public UILabel TimePoint;
    public UILabel TracePoint;
    public UILabel CuesPrice;
    public UILabel LockLevelLimit;
    public UILabel CuesName;
    public GameObject BuyCostSprObj;
    public GameObject CoinsObj;
    public GameObject CashObj;
    public UISprite BackGroundSpr;
    public UITexture CueSpr;
    public UISpriteAnimation sprAni1;
    public UISpriteAnimation sprAni2;
    public UISprite CueAni1;
    public UISprite CueAni2;
    public GameObject BuyButtonTrans;
    public GameObject LockTrans;
    public UIButton BuyBtn;
    public UIButton UseTrans;
    public UILabel UseLabel;
    public UISprite UseIcon;
    public GameObject GetTreasure;
    public UISprite DurabilityIcon;
    public GameObject Free;
    public GameObject Line;
    public GameObject CuePrice;
    public GameObject FreeAndLine;
    public UIButton RepairBtn;
    public GameObject RePairObj;
    public UILabel RepairCostLabel;
    public UIAtlas Atlas1;
    public UIAtlas Atlas2;
    /// <summary>
    /// Config for cueid from JsonManager.findCueByID. Every price, stat, colour and effect decision
    /// reads it, so it is unset until the first fill.
    /// </summary>
    private CueConfigure cue;

    /// <summary>
    /// Owning shop panel, looked up by name; its currentPage chooses both the layout and the
    /// purchase currency.
    /// </summary>
    private ShopCuesUI shopCuesUI;
    private string cueAssetPath;

    public Transform LimitCue;
    public UILabel LimitCueLabel;
    public UILabel HalfpriceTimerLabel;
    public UILabel HalfPriceLabel;
    public UILabel HalfPriceDefaultPriceLabel;
    public UISprite HalfPriceIcon;
    public GameObject HalfPriceBuyBtn;

    /// <summary>
    /// Set only by CurrCueIsLimitCue and CurrCueIsHalfPriceCue and cleared at each fill. Update
    /// uses them to pick which countdown to tick, and the half-price one takes precedence.
    /// </summary>
    private bool IsLimitCue;
    private bool IsHalfPriceCue;

    /// <summary>
    /// Start as fresh CueAsset objects, so SetPageOnclickShow and Update have an object to read
    /// even when no list entry matched.
    /// </summary>
    private CueAsset CurrLimitCue = new CueAsset();
    private CueAsset HalfPriceAssets = new CueAsset();
    public Transform ForceTrans;
    public Transform AimTrans;
    public Transform SpinTrans;
    public Transform TimeTrans;
    public Transform TraceTrans;

    public UISprite LevelSpr;


    private void Start()
    {
        // The panel may not exist yet, so it is fetched only when UIManager holds it; otherwise
        // shopCuesUI stays null until CreateCueInShopCuesUI fetches it.
        if (UIManager.Instance.ContainsUI("ShopCuesUI"))
        {
            shopCuesUI = UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI;
        }

        // Gives the two atlases their materials. SetCuesEffectShow uses Atlas1 for colour-3 cues
        // and Atlas2 for ids 201 to 207.
        Atlas1.spriteMaterial = Resources.Load<Material>("Material/CuesEffectAtlas2");
        Atlas2.spriteMaterial = Resources.Load<Material>("Material/RareCuesAtlas2");
    }

    public void CreateCueInShopCuesUI(int id, int index, int realIndex)
    {
        // On screens wider than normal, the cue image is enlarged by the ratio minus 0.1, so a
        // ratio of 1.3 gives 1.2. The x == 1 check stops a later fill from multiplying an already
        // scaled image again.
        if (UIManager.screenRationToNormal > 1.1f)
        {
            if (CueSpr.transform.localScale.x == 1)
            {
                this.CueSpr.transform.localScale *= UIManager.screenRationToNormal - 0.1f;
            }
        }
        cueid = id;
        this.index = index;
        this.realIndex = realIndex;
        if (UIManager.Instance.ContainsUI("ShopCuesUI"))
        {
            // Unity calls Start only before the object's first frame, so a fill right after
            // instantiation can arrive with shopCuesUI still null.
            if (shopCuesUI == null)
            {
                shopCuesUI = UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI;
            }
            // Each row takes the panel's material at its index; SetCueMask writes the _Mask
            // property onto that material.
            this.CueSpr.material = shopCuesUI.Mats[index];
        }
        cue = JsonManager.Instance.findCueByID(id);
        ForcePoint.text = JsonManager.Instance.GetAttributeStr(cue.Force);
        AimPoint.text = JsonManager.Instance.GetAttributeStr(cue.Aim);
        SpinPoint.text = JsonManager.Instance.GetAttributeStr(cue.Spin);
        TimePoint.text = JsonManager.Instance.GetAttributeStr(cue.Time);
        TracePoint.text = JsonManager.Instance.GetAttributeStr(cue.Trace);
        LevelSpr.spriteName = MathHelper.Instance.GetCuesLevel(cueid);

        // The cue's name entry is used as a format string, filled with language entry 46.
        CuesName.text = string.Format(JsonManager.Instance.languageConfigure[cue.Name], "" + JsonManager.Instance.languageConfigure[46]);
        LockLevelLimit.text = JsonManager.Instance.languageConfigure[128] + " " + cue.OpenLevel.ToString();
        BuyCostSprObj.transform.localPosition = new Vector3(10, BuyCostSprObj.transform.localPosition.y, 0f);
        // A nonzero coin price means the cue sells for coins. Otherwise the cash price is shown
        // and the half-price labels are prepared with integer halving, so 45 shows as 22.
        if (cue.CostCoins != 0)
        {
            CuesPrice.text = cue.CostCoins.ToString();
            NGUITools.SetActive(CoinsObj, true);
            NGUITools.SetActive(CashObj, false);
        }
        else
        {
            NGUITools.SetActive(CoinsObj, false);
            NGUITools.SetActive(CashObj, true);
            CuesPrice.text = cue.CostCash.ToString();
            HalfPriceIcon.spriteName = "Diamond";
            HalfPriceLabel.text = (cue.CostCash / 2).ToString();
            HalfPriceDefaultPriceLabel.text = (cue.CostCash / 2).ToString();
            // Shifts the half-price icon left by half the label width so that it sits beside the
            // number.
            HalfPriceIcon.transform.localPosition = new Vector3(-(HalfPriceDefaultPriceLabel.width / 2), HalfPriceIcon.transform.localPosition.y, 0f);
        }
        // Moves the price icon left by half the price label width, replacing the x set above; a
        // 60-wide label puts it at x = -30.
        BuyCostSprObj.transform.localPosition = new Vector3(-(CuesPrice.width / 2), BuyCostSprObj.transform.localPosition.y, BuyCostSprObj.transform.localPosition.z);
        // The repair cost shown here is the same ChargeCost that CuesReair charges.
        RepairCostLabel.text = MathHelper.Instance.SetCoinsShow(cue.ChargeCost);
        // The cue texture is loaded from Resources by id, so id 203 loads Texture/Cues/203.
        cueAssetPath = "Texture/Cues/" + id;
        CueSpr.mainTexture = Resources.Load<Texture2D>(cueAssetPath);


        // Places the Free/Line icons after the name. It starts at -408 scaled by the screen ratio,
        // then shifts right by the name width plus 30; with ratio 1 and a 200-wide name, x ends at
        // -178.
        FreeAndLine.transform.localPosition = new Vector3(-408f * UIManager.screenRationToNormal, 60, 0);
        FreeAndLine.transform.localPosition = new Vector3(FreeAndLine.transform.localPosition.x + CuesName.width + 30, FreeAndLine.transform.localPosition.y, 0);
        // Per-cue state is cleared before the lookups because CurrCueIsLimitCue and
        // CurrCueIsHalfPriceCue only ever set it, never clear it.
        HalfPriceBuyBtn.SetActive(false);
        IsLimitCue = false;
        IsHalfPriceCue = false;
        CurrLimitCue = new CueAsset();
        HalfPriceAssets = new CueAsset();
        // The lookups must run before SetPageOnclickShow, which reads CurrLimitCue and
        // HalfPriceAssets to decide what to show.
        CurrCueIsLimitCue(id);
        CurrCueIsHalfPriceCue(id);
        SetPageOnclickShow();
    }

    public int timers = 5;
    void Update()
    {
        // The limit countdown runs only when this cue is time-limited and not also on half-price
        // offer. An empty Countdown string is treated as expired.
        if (IsLimitCue && !IsHalfPriceCue)
        {
            if (CurrLimitCue.Id == cueid)
            {
                if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.CueLifeTimeCountDown(CurrLimitCue)) != string.Empty)
                {
                    LimitCueLabel.text = MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.CueLifeTimeCountDown(CurrLimitCue));
                }
                else
                {
                    // Expiry is handled only while the limit badge is visible; with the badge
                    // hidden, the frame does nothing.
                    if (this.LimitCue.gameObject.activeSelf)
                    {
                        LimitCueLabel.text = "0m 0s";
                        if (UIManager.Instance.ContainsUI("ShopCuesUI"))
                        {
                            // On expiry the order is: tell NewTimeLimitCue the cue's life is over,
                            // trigger the half-price offer, then rebuild the shop on page 3 so
                            // that rows reflect the new lists.
                            NewTimeLimitCue.Instance.WhenCueLiftTimeIsOver(CurrLimitCue);
                            PopupBestOfferUI.HalfPricCue();
                            shopCuesUI.ChangePage(3, true);
                        }
                        if (UIManager.Instance.ContainsUI("MainRightTopUI"))
                        {
                            (UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).RefreshUI();
                        }
                        // Re-runs both lookups for the same id against the updated lists. The
                        // flags are not cleared first, so they stay true until the next fill
                        // resets them.
                        CurrCueIsLimitCue(cueid);
                        CurrCueIsHalfPriceCue(cueid);
                    }
                }
            }
        }
        else if (IsHalfPriceCue)
        {
            // Only the row whose cue is the current offer ticks the half-price timer, and it
            // formats the time with CountdownTwo.
            if (cueid == PopupBestOfferUI.HalfPriceCueId)
            {
                if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(PopupBestOfferUI.HalfPriceCueId)) != string.Empty)
                {
                    HalfpriceTimerLabel.text = MathHelper.Instance.CountdownTwo(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(PopupBestOfferUI.HalfPriceCueId));
                }
                else
                {
                    // When the offer's buy window ends, NewTimeLimitCue is told, the shop reopens
                    // on page 3 and the top-right panel refreshes.
                    NewTimeLimitCue.Instance.WhenBuyLimitCueTimeIsOver();
                    if (UIManager.Instance.ContainsUI("ShopCuesUI"))
                    {
                        shopCuesUI.ChangePage(3, true);
                    }
                    if (UIManager.Instance.ContainsUI("MainRightTopUI"))
                    {
                        (UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).RefreshUI();
                    }
                }
            }
        }
    }

    public void OnPressGetTreasureHandler()
    {
        // ShopUI is created first so that GetUI can find it before its box section is opened.
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressBoxHanlder();
    }

    /// <summary>
    /// The currency follows the page: page 0 charges coins and page 1 charges cash; on any other
    /// page a press does nothing.
    /// </summary>
    public void OnPressBuyCuesHandler()
    {
        if (shopCuesUI.currentPage == 0)
        {
            // When a coin-priced cue costs more than the player's coins, the gap is paid in cash
            // at 100 coins per unit, rounded up. For example, cost 1250 with 1000 coins leaves
            // 250, which is 2 units plus 1 for the remainder, so 3 cash.
            if (cue.CostCoins > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins && cue.CostCoins > 0)
            {
                long Coins = cue.CostCoins - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                int Cash = (int)((cue.CostCoins - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins) / 100);
                if ((int)(cue.CostCoins - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins) % 100 != 0)
                {
                    Cash++;
                }
                // If even the converted cash is not enough, the dialog offers to open the shop's
                // gold section and close this panel.
                if (Cash > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
                {
                    // Each dialog takes a confirm and a cancel callback, and each callback hides
                    // WarnningUI itself.
                    WarnningStruct warnningStruct = new WarnningStruct(JsonManager.Instance.languageConfigure[420], JsonManager.Instance.languageConfigure[522],
                     () =>
                     {
                         UIManager.Instance.CreateUI("ShopUI");
                         (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
                         UIManager.Instance.Hide("WarnningUI");
                         UIManager.Instance.Hide("ShopCuesUI");
                     }
                     , () =>
                     {
                         UIManager.Instance.Hide("WarnningUI");
                     });
                    WarnningUI.AddWarnning(warnningStruct);
                }
                else
                {
                    //真的要购买吗
                    WarnningStruct warnningStruct = new WarnningStruct(JsonManager.Instance.languageConfigure[801], string.Format(JsonManager.Instance.languageConfigure[778], Cash, Coins),
                     () =>
                     {
                         // The pending ReqBuyCue is queued in GoldAndDiamondChange first. Its
                         // index, Count - 1, is then sent with ReqUseCash, so the Add must come
                         // before Count is read.
                         UIManager.Instance.GoldAndDiamondChange.Add(new UseCashData(Coins, Cash, "ShopCuesUI", new ReqBuyCue(cueid)));
                         PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqUseCash(Coins, Cash, UIManager.Instance.GoldAndDiamondChange.Count - 1);
                         UIManager.Instance.Hide("WarnningUI");
                     }
                     , () =>
                     {
                         UIManager.Instance.Hide("WarnningUI");
                     });
                    WarnningUI.AddWarnning(warnningStruct);
                }
            }
            else
            {
                // With enough coins, or a coin price of 0, the confirmation plays a sound and
                // sends ReqBuyCue directly.
                WarnningStruct warnningStruct = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[592], cue.CostCoins),
                 () =>
                 {
                     AudioManager.Instance.PlaySound(14, -1);
                     PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue(cueid);
                     UIManager.Instance.Hide("WarnningUI");
                 }
                 , () =>
                 {
                     UIManager.Instance.Hide("WarnningUI");
                 });
                WarnningUI.AddWarnning(warnningStruct);
            }
        }
        else if (shopCuesUI.currentPage == 1)
        {
            // A cash price of 0 skips the shortage dialog and goes straight to the confirmation.
            if (cue.CostCash > 0 && cue.CostCash > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
            {
                //去买钻石 钻石不足
                WarnningStruct warnningStruct = new WarnningStruct(JsonManager.Instance.languageConfigure[421], JsonManager.Instance.languageConfigure[245],
                 () =>
                 {
                     UIManager.Instance.CreateUI("ShopUI");
                     (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
                     UIManager.Instance.Hide("WarnningUI");
                     UIManager.Instance.Hide("ShopCuesUI");
                 }
                 , () =>
                 {
                     UIManager.Instance.Hide("WarnningUI");
                 });
                WarnningUI.AddWarnning(warnningStruct);
            }
            else
            {
                //真的要购买吗
                WarnningStruct warnningStruct = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[545], cue.CostCash),
                 () =>
                 {
                     AudioManager.Instance.PlaySound(14, -1);
                     PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue(cueid);
                     UIManager.Instance.Hide("WarnningUI");
                 }
                 , () =>
                 {
                     UIManager.Instance.Hide("WarnningUI");
                 });
                WarnningUI.AddWarnning(warnningStruct);
            }
        }
    }

    public void OnPressHalfPriceBuyHandler()
    {
        // Compares the integer-halved cash price with the player's cash. The purchase itself goes
        // through NewTimeLimitCue.OnPressBuyBtn rather than ReqBuyCue.
        if ((cue.CostCash / 2) > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
        {
            //去买钻石 钻石不足
            WarnningStruct warnningStruct = new WarnningStruct(JsonManager.Instance.languageConfigure[421], JsonManager.Instance.languageConfigure[245],
             () =>
             {
                 UIManager.Instance.CreateUI("ShopUI");
                 (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
                 UIManager.Instance.Hide("WarnningUI");
                 UIManager.Instance.Hide("ShopCuesUI");
             }
             , () =>
             {
                 UIManager.Instance.Hide("WarnningUI");
             });
            WarnningUI.AddWarnning(warnningStruct);
        }
        else
        {
            //真的要购买吗
            WarnningStruct warnningStruct = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[546], cue.CostCash.ToString(), (cue.CostCash / 2).ToString(), "50%"),
             () =>
             {
                 AudioManager.Instance.PlaySound(14, -1);
                 NewTimeLimitCue.Instance.OnPressBuyBtn(cueid);
                 UIManager.Instance.Hide("WarnningUI");
             }
             , () =>
             {
                 UIManager.Instance.Hide("WarnningUI");
             });
            WarnningUI.AddWarnning(warnningStruct);
        }
    }

    /// <summary>
    /// Each tip handler creates ItemTipsUI anchored at the pressed widget's transform, then
    /// initialises it with its own tip id so that it opens downward.
    /// </summary>
    public void OnPressPowerButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", DurabilityIcon.transform);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(630, ItemTipsMode.DOWN);
    }

    public void OnPressFreeButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Free.transform);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(631, ItemTipsMode.DOWN);
    }

    public void OnPressLineButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", Line.transform);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(632, ItemTipsMode.DOWN);
    }

    public void OnPressForceButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", ForceTrans);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(654, ItemTipsMode.DOWN);
    }

    public void OnPressAimButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", AimTrans);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(655, ItemTipsMode.DOWN);
    }

    public void OnPressSpinButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", SpinTrans);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(656, ItemTipsMode.DOWN);
    }

    public void OnPressTimeButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", TimeTrans);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(657, ItemTipsMode.DOWN);
    }

    public void OnPressTraceButtonHandler()
    {
        UIManager.Instance.CreateUI("ItemTipsUI", TraceTrans);
        (UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(658, ItemTipsMode.DOWN);
    }
    public void OnPressUseCuesHandler()
    {
        // Looks up the owned entry for cueid to get its used count; if the player doesn't own the
        // cue, nothing happens.
        for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
        {
            if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == cueid)
            {
                UseCues(PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].UsedTimes);
                break;
            }
        }
    }
    private void UseCues(int useTime)
    {
        // A cue is usable while UsedTimes is below NewGameManager.MaxUsetimes; at or above that,
        // the player is asked to repair it instead.
        if (useTime < NewGameManager.Instance.MaxUsetimes)
        {
            // Whatever the scene or game type, the request sent is ReqChangeCue with this row's
            // cueid.
            if (!SceneManager.GetActiveScene().name.Equals("GameStart"))
            {
                if (NewGameManager.Instance.PlayWithAI)
                {
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqChangeCue(cueid);
                }
                else if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker)
                {
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqChangeCue(cueid);
                }
                else
                {
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqChangeCue(cueid);
                }
            }
            else
            {
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqChangeCue(cueid);
            }
        }
        else
        {
            WarnningStruct warnningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[587],
             () =>
             {
                 // Confirming the prompt reuses the normal repair path for this cue.
                 OnPressRepairHandler();
                 UIManager.Instance.Hide("WarnningUI");
             }
             , () =>
             {
                 UIManager.Instance.Hide("WarnningUI");
             });
            WarnningUI.AddWarnning(warnningStruct);
        }
    }
    public void OnPressRepairHandler()
    {
        for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
        {
            if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == cueid)
            {
                // Repair is offered only when the owned entry has been used at least once. With
                // MaxUsetimes 10 and UsedTimes 3, 10 - 3 = 7 is below 10, so CuesReair runs with
                // the entry's list position.
                int isRepair = NewGameManager.Instance.MaxUsetimes - PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].UsedTimes;
                if (isRepair < NewGameManager.Instance.MaxUsetimes)
                {
                    CuesReair(i);
                }
                break;
            }
        }
    }
    /// <summary>
    /// index is the entry's position in CuesList and is passed on to ReqReChargeCue; it is not the
    /// row's index field.
    /// </summary>
    private void CuesReair(int index)
    {
        // Follows the same shortfall rule as buying: coins missing from ChargeCost are paid in
        // cash at 100 coins per unit, rounded up.
        if (cue.ChargeCost > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins)
        {
            long Coins = cue.ChargeCost - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
            int Cash = (int)((cue.ChargeCost - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins) / 100);
            if ((int)(cue.ChargeCost - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins) % 100 != 0)
            {
                Cash++;
            }
            if (Cash <= PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
            {
                WarnningStruct warnningStruct = new WarnningStruct(JsonManager.Instance.languageConfigure[801], string.Format(JsonManager.Instance.languageConfigure[778], Cash, Coins),
                () =>
                {
                    // Queues the recharge behind the cash exchange the same way a purchase is
                    // queued, using the new entry's index.
                    UIManager.Instance.GoldAndDiamondChange.Add(new UseCashData(Coins, Cash, "ShopCuesUI", new ReqReChargeCue(index)));
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqUseCash(Coins, Cash, UIManager.Instance.GoldAndDiamondChange.Count - 1);
                    UIManager.Instance.Hide("WarnningUI");
                }
                , () =>
                {
                    UIManager.Instance.Hide("WarnningUI");
                });
                WarnningUI.AddWarnning(warnningStruct);
            }
            else
            {
                // Unlike the buy path, this dialog opens the gold section without hiding
                // ShopCuesUI.
                WarnningStruct warnningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[522],
                () =>
                {
                    UIManager.Instance.CreateUI("ShopUI");
                    (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
                    UIManager.Instance.Hide("WarnningUI");
                }
                , () =>
                {
                    UIManager.Instance.Hide("WarnningUI");
                });
                WarnningUI.AddWarnning(warnningStruct);
            }
        }
        else
        {
            // With enough coins, the confirmation sends ReqReChargeCue directly.
            WarnningStruct warnningStruct = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[548], cue.ChargeCost),
                  () =>
                  {
                      PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqReChargeCue(index);
                      UIManager.Instance.Hide("WarnningUI");
                  }
                  , () =>
                  {
                      UIManager.Instance.Hide("WarnningUI");
                  });
            WarnningUI.AddWarnning(warnningStruct);
        }
    }

    /// <summary>
    /// Writes an integer to the _Mask property of this row's material. The shop pages and the
    /// owned-cue view pass 15; page 2 passes the value from CueFragsManager.
    /// </summary>
    public void SetCueMask(int mask)
    {
        CueSpr.material.SetInt("_Mask", mask);
    }

    /// <summary>
    /// There are two layouts. Inside ShopCuesUI the page decides: 0 and 1 are shop pages, 2 is the
    /// fragment page and any other is the owned-cue view. Without the panel, an owned-cue layout is
    /// built with no page checks.
    /// </summary>
    private void SetPageOnclickShow()
    {
        if (UIManager.Instance.ContainsUI("ShopCuesUI"))
        {
            // Colour 1 shows only the Free icon, colours 2 and 3 show both Free and Line, and any
            // other colour shows neither.
            if (cue.Color == 1)
            {
                Free.SetActive(true);
                Line.SetActive(false);
            }
            else if (cue.Color == 2 || cue.Color == 3)
            {
                Free.SetActive(true);
                Line.SetActive(true);
            }
            else
            {
                Free.SetActive(false);
                Line.SetActive(false);
            }
            if (shopCuesUI.currentPage == 0 || shopCuesUI.currentPage == 1)
            {
                SetCueMask(15);
                NGUITools.SetActive(LimitCue.gameObject, false);
                NGUITools.SetActive(GetTreasure, false);
                NGUITools.SetActive(RePairObj, true);
                NGUITools.SetActive(HalfPriceBuyBtn, false);
                NGUITools.SetActive(RepairBtn.gameObject, false);
                NGUITools.SetActive(sprAni2.gameObject, false);
                NGUITools.SetActive(sprAni1.gameObject, false);
                NGUITools.SetActive(UseTrans.gameObject, false);
                // Shop rows always show a full durability bar.
                DurabilityIcon.fillAmount = 1;
                // Below the cue's OpenLevel, the lock replaces the buy button.
                if (PlayerDataManager.Instance.currRoledata.userbase.Level >= cue.OpenLevel)
                {
                    NGUITools.SetActive(LockTrans, false);
                    NGUITools.SetActive(BuyButtonTrans, true);
                }
                else
                {
                    NGUITools.SetActive(LockTrans, true);
                    NGUITools.SetActive(BuyButtonTrans, false);
                }
                // Page 0 keeps the layout above; the half-price override below applies only on
                // page 1.
                if (shopCuesUI.currentPage == 0)//金币
                {
                }
                else if (NewTimeLimitCue.Instance.MarkCueUsed(HalfPriceAssets))
                {
                    // While the offer's buy timer runs, the offered cue swaps the buy button for
                    // the half-price one, and other rows just hide the limit and half-price
                    // widgets.
                    if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(PopupBestOfferUI.HalfPriceCueId)) != string.Empty)
                    {
                        if (cueid == PopupBestOfferUI.HalfPriceCueId)
                        {
                            this.LimitCue.gameObject.SetActive(false);
                            UseTrans.gameObject.SetActive(false);
                            UseTrans.isEnabled = false;
                            LockTrans.SetActive(false);
                            NGUITools.SetActive(HalfPriceBuyBtn, true);
                            BuyButtonTrans.SetActive(false);
                        }
                        else
                        {
                            this.LimitCue.gameObject.SetActive(false);
                            HalfPriceBuyBtn.SetActive(false);
                        }
                    }
                }
            }
            else if (shopCuesUI.currentPage == 2)
            {
                NGUITools.SetActive(HalfPriceBuyBtn, false);
                NGUITools.SetActive(UseTrans.gameObject, false);
                NGUITools.SetActive(RePairObj, false);
                NGUITools.SetActive(GetTreasure, true);
                NGUITools.SetActive(LimitCue.gameObject, false);
                NGUITools.SetActive(HalfPriceBuyBtn, false);
                NGUITools.SetActive(sprAni2.gameObject, false);
                NGUITools.SetActive(sprAni1.gameObject, false);
                NGUITools.SetActive(BuyButtonTrans, false);
                NGUITools.SetActive(LockTrans, false);
                // The mask value for the fragment page comes from CueFragsManager for this cue id.
                SetCueMask(CueFragsManager.Instance.GetFragsMask(cueid));
            }
            else
            {
                SetCueMask(15);
                SetCuesEffectShow();//我的球杆界面的球杆效果
                NGUITools.SetActive(UseTrans.gameObject, true);
                NGUITools.SetActive(RePairObj, true);
                NGUITools.SetActive(LockTrans, false);
                NGUITools.SetActive(GetTreasure, false);
                NGUITools.SetActive(BuyButtonTrans, false);

                // PlayerPrefs.GetInt returns 0 for a missing key, so with no saved AutoRepair
                // value the On widget is shown.
                if (PlayerPrefs.GetInt("AutoRepair") == 0)
                {
                    NGUITools.SetActive(shopCuesUI.AutoRepair_On.gameObject, true);
                    NGUITools.SetActive(shopCuesUI.AutoRepair_Off.gameObject, false);
                }
                else
                {
                    NGUITools.SetActive(shopCuesUI.AutoRepair_On.gameObject, false);
                    NGUITools.SetActive(shopCuesUI.AutoRepair_Off.gameObject, true);
                }
                // && binds before ||, so the repair widget hides when all five stats are 0 or
                // less, or whenever Color is above 0.
                if (cue.Force <= 0 && cue.Aim <= 0 && cue.Spin <= 0 && cue.Time <= 0 && cue.Trace <= 0 || cue.Color > 0)
                {
                    NGUITools.SetActive(RePairObj, false);
                }
                else if (NewTimeLimitCue.Instance.MarkCueUsed(HalfPriceAssets) && IsHaveCurrrentCue(cueid) == false)
                {
                    if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.BuyTimeLimitCueCounterDown(PopupBestOfferUI.HalfPriceCueId)) != string.Empty)
                    {
                        if (cueid == PopupBestOfferUI.HalfPriceCueId)
                        {
                            this.LimitCue.gameObject.SetActive(false);
                            UseTrans.gameObject.SetActive(false);
                            UseTrans.isEnabled = false;
                            NGUITools.SetActive(HalfPriceBuyBtn, true);
                        }
                        else
                        {
                            this.LimitCue.gameObject.SetActive(false);
                            UseTrans.gameObject.SetActive(true);
                            UseTrans.isEnabled = true;
                            NGUITools.SetActive(HalfPriceBuyBtn, false);
                        }
                    }
                    else
                    {
                        this.LimitCue.gameObject.SetActive(false);
                        HalfPriceBuyBtn.SetActive(false);
                        BuyButtonTrans.SetActive(false);
                        BuyBtn.isEnabled = false;
                        UseTrans.gameObject.SetActive(true);
                        UseTrans.isEnabled = true;
                    }
                }
                // The limit badge is hidden, then shown again only for the matching limit cue
                // whose Id is nonzero and whose countdown is still running.
                NGUITools.SetActive(LimitCue.gameObject, false);
                if (NewTimeLimitCue.Instance.MarkCueUsed(CurrLimitCue) && MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.CueLifeTimeCountDown(CurrLimitCue)) != string.Empty && CurrLimitCue.Id != 0 && cueid.Equals(CurrLimitCue.Id))
                {
                    NGUITools.SetActive(LimitCue.gameObject, true);
                }

                // The cue in use gets the disabled grey button with text 244; every other cue gets
                // the enabled blue button with text 243.
                if (cueid == PlayerDataManager.Instance.currRoledata.userbase.UsingCue)
                {
                    UseLabel.text = JsonManager.Instance.languageConfigure[244];
                    UseIcon.spriteName = "GrayBtn";
                    UseTrans.isEnabled = false;
                }
                else
                {
                    UseLabel.text = JsonManager.Instance.languageConfigure[243];
                    UseIcon.spriteName = "BlueBtn";
                    UseTrans.isEnabled = true;
                }

                for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
                {
                    if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == cueid)
                    {
                        // The durability bar shows remaining uses over MaxUsetimes, so MaxUsetimes
                        // 10 and UsedTimes 3 give 0.7. An unused cue shows 1 and no repair button.
                        int isRepair = NewGameManager.Instance.MaxUsetimes - PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].UsedTimes;
                        if (isRepair < NewGameManager.Instance.MaxUsetimes)
                        {
                            NGUITools.SetActive(RepairBtn.gameObject, true);
                            DurabilityIcon.fillAmount = (float)((NewGameManager.Instance.MaxUsetimes) - PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].UsedTimes) / (float)NewGameManager.Instance.MaxUsetimes;
                        }
                        else
                        {
                            NGUITools.SetActive(RepairBtn.gameObject, false);
                            DurabilityIcon.fillAmount = 1;
                        }
                        break;
                    }
                }
            }
        }
        else
        {
            // Without the panel, colours 1 to 3 always hide repair, and any other colour hides it
            // only when all five stats equal 0.
            if (cue.Color == 1)
            {
                Free.SetActive(true);
                Line.SetActive(false);
                NGUITools.SetActive(RePairObj, false);
            }
            else if (cue.Color == 2 || cue.Color == 3)
            {
                Free.SetActive(true);
                Line.SetActive(true);
                NGUITools.SetActive(RePairObj, false);
            }
            else
            {
                Free.SetActive(false);
                Line.SetActive(false);
                if (cue.Force == 0 && cue.Aim == 0 && cue.Spin == 0 && cue.Time == 0 && cue.Trace == 0)
                {
                    NGUITools.SetActive(RePairObj, false);
                }
                else
                {
                    NGUITools.SetActive(RePairObj, true);
                }
            }
            // Here the limit badge depends only on the id match, not on a running countdown.
            if (CurrLimitCue.Id != 0 && cueid.Equals(CurrLimitCue.Id))
            {
                this.LimitCue.gameObject.SetActive(true);
            }
            else
            {
                this.LimitCue.gameObject.SetActive(false);
            }
            SetCuesEffectShow();//我的球杆界面的球杆效果
            NGUITools.SetActive(BuyButtonTrans, false);
            NGUITools.SetActive(LockTrans, false);
            // This layout also hides the price block, since the buy and lock widgets are off.
            NGUITools.SetActive(CuePrice, false);
            NGUITools.SetActive(GetTreasure, false);
            if (cueid == PlayerDataManager.Instance.currRoledata.userbase.UsingCue)
            {
                UseLabel.text = JsonManager.Instance.languageConfigure[244];
                UseIcon.spriteName = "GrayBtn";
                UseTrans.isEnabled = false;
            }
            else
            {
                UseLabel.text = JsonManager.Instance.languageConfigure[243];
                UseIcon.spriteName = "BlueBtn";
                UseTrans.isEnabled = true;
            }
            // Durability is computed the same way as on the owned-cue page.
            for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
            {
                if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == cueid)
                {
                    int isRepair = NewGameManager.Instance.MaxUsetimes - PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].UsedTimes;
                    if (isRepair < NewGameManager.Instance.MaxUsetimes)
                    {
                        NGUITools.SetActive(RepairBtn.gameObject, true);
                        DurabilityIcon.fillAmount = (float)((NewGameManager.Instance.MaxUsetimes) - PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].UsedTimes) / (float)NewGameManager.Instance.MaxUsetimes;
                    }
                    else
                    {
                        NGUITools.SetActive(RepairBtn.gameObject, false);
                        DurabilityIcon.fillAmount = 1;
                    }
                    break;
                }
            }
        }
    }

    /// <summary>
    /// Colour 3 is checked first, so a colour-3 cue with an id from 201 to 207 still uses Atlas1
    /// and height 63. Sprite names are built from the id: cue 203 gets 203_001 and 203_100 as first
    /// frames and 203_0 and 203_1 as animation prefixes.
    /// </summary>
    private void SetCuesEffectShow()
    {
        if (cue.Color == 3)
        {
            CueSpr.height = 63;
            NGUITools.SetActive(CueAni1.gameObject, true);
            NGUITools.SetActive(CueAni2.gameObject, true);
            NGUITools.SetActive(sprAni1.gameObject, true);
            NGUITools.SetActive(sprAni2.gameObject, true);
            CueAni1.atlas = Atlas1;
            CueAni2.atlas = Atlas1;
            CueAni1.spriteName = cue.ID + "_001";
            CueAni2.spriteName = cue.ID + "_100";
            sprAni1.namePrefix = cue.ID + "_0";
            sprAni2.namePrefix = cue.ID + "_1";
        }
        else if (cue.ID > 200 && cue.ID < 208)
        {
            // Ids 201 to 207 use Atlas2 and a taller image, 88 high.
            CueSpr.height = 88;
            NGUITools.SetActive(CueAni1.gameObject, true);
            NGUITools.SetActive(CueAni2.gameObject, true);
            NGUITools.SetActive(sprAni1.gameObject, true);
            NGUITools.SetActive(sprAni2.gameObject, true);
            CueAni1.atlas = Atlas2;
            CueAni2.atlas = Atlas2;
            CueAni1.spriteName = cue.ID + "_001";
            CueAni2.spriteName = cue.ID + "_100";
            sprAni1.namePrefix = cue.ID + "_0";
            sprAni2.namePrefix = cue.ID + "_1";
        }
        else
        {
            // Any other cue hides all four effect widgets and keeps the standard height.
            CueSpr.height = 63;
            NGUITools.SetActive(CueAni1.gameObject, false);
            NGUITools.SetActive(CueAni2.gameObject, false);
            NGUITools.SetActive(sprAni1.gameObject, false);
            NGUITools.SetActive(sprAni2.gameObject, false);
        }
    }

    /// <summary>
    /// A match means the player holds the cue with LifeTime 0 or less. The comparison uses the
    /// cueid field, not the parameter.
    /// </summary>
    private bool IsHaveCurrrentCue(int Cueid)
    {
        bool isHave = false;
        for (int i = 0; i < PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Count; i++)
        {
            // The loop doesn't stop at a match, so any matching entry with LifeTime 0 or less
            // makes the result true.
            if (PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].Id == cueid && PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[i].LifeTime <= 0)
            {
                isHave = true;
            }
        }
        return isHave;
    }

    /// <summary>
    /// Takes the first time-limited entry whose id equals this id. The flag is only set here;
    /// CreateCueInShopCuesUI clears it before each fill.
    /// </summary>
    private void CurrCueIsLimitCue(int cueid)
    {
        for (int i = 0; i < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; i++)
        {
            if (NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i].Id == cueid)
            {
                // Update reads this entry's Id and remaining life each frame, and
                // SetPageOnclickShow reads it for the limit badge.
                CurrLimitCue = NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i];
                IsLimitCue = true;
                break;
            }
        }
    }

    /// <summary>
    /// Same id matching as above, against the half-price list. The first match wins.
    /// </summary>
    private void CurrCueIsHalfPriceCue(int cueid)
    {
        for (int i = 0; i < NewTimeLimitCue.Instance.HalfPriseCueList.Count; i++)
        {
            if (NewTimeLimitCue.Instance.HalfPriseCueList[i].Id == cueid)
            {
                // SetPageOnclickShow passes this entry to NewTimeLimitCue.MarkCueUsed to decide
                // whether to apply the half-price layout.
                HalfPriceAssets = NewTimeLimitCue.Instance.HalfPriseCueList[i];
                IsHalfPriceCue = true;
                break;
            }
        }
    }
}
