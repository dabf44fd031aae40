/*
 * Runs a three-reel slot machine popup. Show builds three columns of 16 shuffled symbol items, and
 * OnPressSpinHandler charges the bet, takes the three target symbols from SlotsManager and sets
 * the move flags. Update then scrolls the columns every frame and stops left, then center, then
 * right; each reel snaps onto its target once the reel before it has stopped. When the right reel
 * stops, the reward is sent to the server and added locally, and SetEctShow together with the
 * ChangeCoins branch of Update plays the win effects and counts the coins up. Closing reports spin
 * counts and a win rate to analytics.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PopUpSlotMachineUI : BaseUI
{
    public TweenScale ShowIn;
    public TweenScale HideOut;
    public TweenAlpha MaskAlpha;
    /// <summary>
    /// Parents for the left, center and right columns; CreateComponentUI creates each column's
    /// items under one of these.
    /// </summary>
    public Transform LeftTrans;
    public Transform CenterTrans;
    public Transform RightTrans;
    public UILabel WinCoinsLabel;
    public UILabel BetLabel;
    public UILabel TotalCoinsLabel;
    public UILabel MyCoinsLabel;
    /// <summary>
    /// Set by SetEctShow to start the coin count-up in Update; Update clears it once the count
    /// reaches the reward.
    /// </summary>
    public bool ChangeCoins;
    public Animator CoinsAddAnimator;
    public Animator TitleEct;
    public GameObject BigWinEct;
    public ParticleSystemMove MinLevelEct;
    public ParticleSystem MaxLevelEct;
    public Transform CoinsTrans;
    public UILabel SlotRewardLabel;

    public GameObject LeftLightObj;
    public GameObject CenterLightObj;
    public GameObject RightLightObj;
    public UIPanel EctPanel;

    public Animator LeftAndRightLightObj;
    public GameObject LeftEctObj;
    public GameObject RightEctObj;

    public Animator SpainAni;
    public GameObject TipObj;
    #region 3*16个方块对象
    private List<Item> LeftLine = new List<Item>();
    private List<Item> CenterLine = new List<Item>();
    private List<Item> RightLine = new List<Item>();
    #endregion

    //游戏需要部分Index
    static public int times_50;
    /// <summary>
    /// Static spin counters per bet size, times_50 included, that persist across openings;
    /// OnPressSpinHandler increments them and OnPressCloseHandler reports them.
    /// </summary>
    static public int times_500;
    static public int times_5k;
    static public int times_50k;
    static public int win_number;
    private int centerValue;
    /// <summary>
    /// Balance snapshots compared by OnPressCloseHandler for the win rate; endcoins is taken at
    /// close.
    /// </summary>
    static public long begincoins;
    static public long endcoins;
    int centerI;
    int lefti;
    int rightValue;
    int righti;
    /// <summary>
    /// Target symbol values per reel, read from SlotsManager at each spin; -1 until the first spin.
    /// </summary>
    int LeftResult = -1;
    int CenterResult = -1;
    int RightResult = -1;
    /// <summary>
    /// Number of times the left column's last item must wrap before the left reel may stop: 3 on
    /// the first spin, then set to 2 by each later spin.
    /// </summary>
    int LeftLoopNum = 3;
    /// <summary>
    /// Set when the reel before has stopped, so that centery and righty are captured only once per
    /// stop.
    /// </summary>
    bool markcenter;
    bool markright;
    /// <summary>
    /// Per-reel spinning flags; Right_Move also serves as the spin-in-progress flag for the tip,
    /// the looping sound and the close handling.
    /// </summary>
    bool Left_Move;
    bool Center_Move;
    bool Right_Move;
    /// <summary>
    /// Y of the target item, captured when the previous reel stopped and used as the reference for
    /// realigning the column.
    /// </summary>
    float centery;
    float righty;
    /// <summary>
    /// Shuffle buffer filled by RandomNum and read by CreateComponentUI.
    /// </summary>
    List<int> array = new List<int>();
    /// <summary>
    /// Allowed bets in ascending order; the bet buttons step through it, so BetLabel always holds
    /// one of these values.
    /// </summary>
    int[] BET = new int[] { 50, 500, 5000, 50000 };

    /// <summary>
    /// Time the count-up started; -1 means not started yet, and each spin resets it.
    /// </summary>
    float lastTime = -1;
    //动动画相关
    float AnimatePlayDeltaTime = 0.8f;
    /// <summary>
    /// Balance just before the reward is added, so the count-up can show the old balance plus the
    /// amount counted so far.
    /// </summary>
    long NoChangeCoins = 0;

    /// <summary>
    /// Clears effects and labels, sets the bet to the lowest value and builds the three columns,
    /// each from its own shuffle; RandomNum must run before each CreateComponentUI because both use
    /// the shared array.
    /// </summary>
    public override void Show()
    {
        LeftAndRightLightObj.gameObject.SetActive(false);
        SetDefaultValue();
        BetLabel.text = BET[0].ToString();
        MyCoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
        RandomNum();
        CreateComponentUI(-1);//创建16个物体
        RandomNum();
        CreateComponentUI(0);//创建16个物体
        RandomNum();
        CreateComponentUI(1);//创建16个物体
        ShowIn.PlayForward();
        MaskAlpha.PlayForward();
        ResetBool(mark1);
        ResetBool(mark2);
        StartCoroutine(SetLeftAndRightLightShow());
    }

    IEnumerator SetLeftAndRightLightShow()
    {
        yield return new WaitForSeconds(0.15f);
        LeftAndRightLightObj.gameObject.SetActive(true);
    }

    /// <summary>
    /// Only starts the close tween and the mask fade; nothing is destroyed here.
    /// </summary>
    public override void Hide()
    {
        HideOut.PlayForward();
        MaskAlpha.PlayReverse();
    }

    /// <summary>
    /// Stops both looping sounds, hides the popup and reports the session, tagged during_game when
    /// GameSceneLeftTopUI exists and mainmenu_game otherwise.
    /// </summary>
    public void OnPressCloseHandler()
    {
        AudioManager.Instance.StopSound(25);
        AudioManager.Instance.StopSound(24);

        UIManager.Instance.Hide("PopUpSlotMachineUI");
        endcoins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
        int times = times_50 + times_500 + times_5k + times_50k;

        if (times > 0)
        {
            // One minus the net coin change over the total wagered; for example, begin 10000 and
            // end 9500 after 20 spins at 50 (1000 wagered) gives 1 - (-500/1000) = 1.5.
            float win_rate = (float)((1 - ((float)(endcoins - begincoins) / (50 * times_50 + 500 * times_500 + 5000 * times_5k + 50000 * times_50k))));

            if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
            {
                AnalyticsManager.Instance.CustomEvent("Slot", begincoins.ToString() + ',' + endcoins.ToString() + ',' + times_50.ToString()
                    + ',' + times_500.ToString() + ',' + times_5k.ToString() + ',' + times_50k.ToString()
                    + ',' + win_rate.ToString() + ',' + win_number.ToString(), "during_game", times);
            }
            else
            {
                AnalyticsManager.Instance.CustomEvent("Slot", begincoins.ToString() + ',' + endcoins.ToString() + ',' + times_50.ToString()
                    + ',' + times_500.ToString() + ',' + times_5k.ToString() + ',' + times_50k.ToString()
                    + ',' + win_rate.ToString() + ',' + win_number.ToString(), "mainmenu_game", times);
            }

        }
        else
        {
            // No spins this session: a look-only event is logged, and only on this path are the
            // static counters cleared.
            if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "slot_havealook", "during_game", 1L);
            }
            else
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "slot_havealook", "mainmenu_game", 1L);
            }
            times_50 = 0;
            times_500 = 0;
            times_5k = 0;
            times_50k = 0;
            win_number = 0;
        }
    }

    /// <summary>
    /// If the right reel is still moving at close, the reward that Update grants at the stop is
    /// sent to the server and credited here instead, so closing mid-spin still pays out.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("PopUpSlotMachineUI");
        if (Right_Move)
        {
            AssetStruct tempAssets = new AssetStruct();
            tempAssets.addCoins(SlotsManager.Instance.addCoinsThis);
            //奖励发送数据服务器
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetTurntableReward(tempAssets.ToString());
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins += SlotsManager.Instance.addCoinsThis;
        }
        UIManager.Instance.Hide("PopUpSlotMachineUI");
    }

    /// <summary>
    /// Randoms the number.
    /// </summary>
    private void RandomNum()
    {
        // Builds a random permutation of 0 to 15 by rejection: Random.Range(0, 16) excludes 16,
        // and a duplicate draw decrements i so that slot is drawn again.
        array.Clear();
        for (int i = 0; i < 16; i++)
        {
            int a = UnityEngine.Random.Range(0, 16);
            if (!array.Contains(a))
            {
                array.Add(a);
            }
            else
            {
                i--;
            }
        }
    }

    /// <summary>
    /// Creates the component U.
    /// </summary>
    /// <param name="value">Value.</param>
    public void CreateComponentUI(int value)
    {
        // A value of -1, 0 or 1 picks the left, center or right column; ids offset by 0, 100 and
        // 200 keep GetComponentUI on this column's instance, and Line[i] indexing assumes the list
        // was empty before the call.
        for (int i = 0; i < 16; i++)
        {

            if (value == -1)
            {
                UIManager.Instance.CreateComponentUI("SlotMachineComponentUI", LeftTrans, i);
                LeftLine.Add(UIManager.Instance.GetComponentUI("SlotMachineComponentUI", i) as Item);
                LeftLine[i].Init(array[i]);//传值
            }
            else if (value == 0)
            {
                UIManager.Instance.CreateComponentUI("SlotMachineComponentUI", CenterTrans, i + 100);
                CenterLine.Add(UIManager.Instance.GetComponentUI("SlotMachineComponentUI", i + 100) as Item);
                CenterLine[i].Init(array[i]);//传值
            }
            else
            {
                UIManager.Instance.CreateComponentUI("SlotMachineComponentUI", RightTrans, i + 200);
                RightLine.Add(UIManager.Instance.GetComponentUI("SlotMachineComponentUI", i + 200) as Item);
                RightLine[i].Init(array[i]);//传值
            }
        }
    }
    bool IsMove = true;

    long updateCount = 0;
    static System.Action zo = null;
    private bool IsSpin = true;
    /// <summary>
    /// Runs every frame: toggles the tip and the spin sound, closes when BattleEndUI appears,
    /// refreshes the pool label, drives the coin count-up and moves the reels.
    /// </summary>
    void Update()
    {
        if (Right_Move)
        {
            if (TipObj.activeSelf)
            {
                NGUITools.SetActive(TipObj, false);
            }
            // IsMove lets the looping sound start once per spin; OnPressSpinHandler sets it back
            // to true.
            if (IsMove)
            {
                AudioManager.Instance.PlaySound(25);
                IsMove = false;
            }
        }
        else
        {
            if (!TipObj.activeSelf)
            {
                NGUITools.SetActive(TipObj, true);
            }
        }

        // Closes this popup as soon as BattleEndUI is open, and the return skips the rest of the
        // frame.
        if (UIManager.Instance.ContainsUI("BattleEndUI"))
        {
            OnPressCloseHandler();
            return;
        }

        updateCount++;
        // Refreshes the pool label every second frame from PoolB for the current bet and the
        // server time.
        if (updateCount % 2 == 0)
        {
            TotalCoinsLabel.text = SlotsManager.Instance.PoolB(int.Parse(BetLabel.text), TimeManager.Instance.ServerTime).ToString();
        }

        if (ChangeCoins)
        {
            if (lastTime == -1)
            {
                lastTime = Time.time;
            }

            // Waits AnimatePlayDeltaTime (0.8 s) after the first ChangeCoins frame before counting
            // starts.
            if (Time.time - lastTime < AnimatePlayDeltaTime) return;

            if (!CoinsAddAnimator.enabled)
            {
                CoinsAddAnimator.enabled = true;
            }
            // Counts at 60 * reward / 50 coins per second and reaches the reward about 50/60 s
            // after the delay; for example, a reward of 5000 counts 6000 per second, so 3000 shows
            // 0.5 s in.
            long changecoins = (long)(((Time.time - lastTime - AnimatePlayDeltaTime) * 60) * (SlotsManager.Instance.addCoinsThis / 50f));
            // Last count frame: shows the exact values, hides the reward label after 0.8 s and
            // ends the title's win state.
            if (changecoins >= SlotsManager.Instance.addCoinsThis)
            {
                SlotRewardLabel.text = SlotsManager.Instance.addCoinsThis.ToString();
                WinCoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(SlotsManager.Instance.addCoinsThis);
                MyCoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                StartCoroutine(WaitHideSoltReward(0.8f));
                TitleEct.SetBool("IsWinning", false);
                ChangeCoins = false;
            }
            else
            {
                WinCoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(changecoins);
                MyCoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(changecoins + NoChangeCoins);
                SlotRewardLabel.text = changecoins.ToString();
            }
        }
        else
        {
            // Turns the coin animator off 0.6 s after the delay ends, that is 1.4 s after
            // lastTime.
            if (CoinsAddAnimator.enabled)
            {
                if (Time.time - lastTime - AnimatePlayDeltaTime > 0.6f)
                {
                    CoinsAddAnimator.enabled = false;
                }
            }
        }

        if (Left_Move || Center_Move || Right_Move)
        {
            // All three columns hold 16 items, so LeftLine.Count bounds the loop for every column.
            for (int i = 0; i < LeftLine.Count; i++)
            {

                if (Left_Move)
                {
                    if (LeftLine[i].Value == LeftResult)
                    {
                        lefti = i;
                    }

                    // Each frame every moving item drops Move_Y (30) units; the step is per frame,
                    // so reel speed follows the frame rate.
                    leftYY = LeftLine[i].transform.localPosition.y - Move_Y;

                    // Full scale inside the display band, 0.95 elsewhere; the left column uses a
                    // wider band (-200 to -100) than its stop window.
                    if (leftYY < -100f && leftYY > -200f)
                    {
                        LeftLine[i].transform.localScale = Vector3.one;

                    }
                    else
                    {
                        LeftLine[i].transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                    }

                    // An item at or below -400 wraps to one 150-unit slot above the next list
                    // item. Items are processed in ascending order, so item i+1 has not moved yet
                    // this frame, and its old y + (150 - Move_Y) is 150 above its new y. The last
                    // item uses item 0, which has already moved, and each of its wraps counts down
                    // one left loop.
                    if (leftYY <= -400)
                    {
                        if (i == LeftLine.Count - 1)
                        {
                            leftYY = LeftLine[0].transform.localPosition.y + (150f - Move_Y);
                            LeftLoopNum -= 1;
                        }
                        else
                        {
                            leftYY = LeftLine[i + 1].transform.localPosition.y + (150f - Move_Y);
                        }
                    }

                    LeftLine[i].transform.localPosition = new Vector3(0, leftYY, 0);

                    // The left reel stops when its target item is inside the open window (-200,
                    // -140); the window is 60 units wide against a 30-unit step, so the target
                    // lands in it on every pass, but LeftLoopNum must reach 0 first.
                    if (LeftLine[i].Value == LeftResult && (leftYY < -140f && leftYY > -200f) && LeftLoopNum == 0)
                    {
                        AudioManager.Instance.PlaySound(21);
                        checkPosition(LeftLine, lefti);
                        Left_Move = false;
                    }
                }

                if (Center_Move)
                {
                    // Remembers the index of the center target item during the scan.
                    if (CenterLine[i].Value == CenterResult)
                    {
                        centerValue = CenterLine[i].Value;
                        centerI = i;
                    }
                    centerYY = CenterLine[i].transform.localPosition.y - Move_Y;

                    if (centerYY < -140f && centerYY > -200f)
                    {
                        CenterLine[i].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        CenterLine[i].transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                    }

                    if (centerYY <= -400)
                    {
                        if (i == CenterLine.Count - 1)
                        {
                            centerYY = CenterLine[0].transform.localPosition.y + (150f - Move_Y);
                        }
                        else
                        {
                            centerYY = CenterLine[i + 1].transform.localPosition.y + (150f - Move_Y);
                        }

                    }

                    // On the first pass after the left reel stops, records the target's y as the
                    // reference for realignment.
                    if (!Left_Move && markcenter == false)
                    {
                        markcenter = true;
                        centery = CenterLine[centerI].transform.localPosition.y;
                    }

                    // Once per item after the left reel stops (tracked by mark1), shifts the
                    // column by 150 - centery. This moves the target to about y 150, above the
                    // stop window, so the column keeps spinning before it lands. Results outside
                    // -400 to 2000 wrap by 2400, the 16 x 150 column height.
                    if (!Left_Move && mark1[i] == false)
                    {

                        mark1[i] = true;

                        centerYY = centerYY - centery + 150f;

                        if (centerYY < -400)
                        {
                            centerYY += 2400f;
                        }
                        else if (centerYY > 2000)
                        {
                            centerYY -= 2400f;
                        }
                    }
                    CenterLine[i].transform.localPosition = new Vector3(0, centerYY, 0);
                    // The center reel stops on its target only after the left reel has stopped,
                    // and mark1 is cleared for the next spin.
                    if (CenterLine[i].Value == CenterResult && (centerYY < -140 && centerYY > -200) && (!Left_Move))
                    {
                        Center_Move = false;
                        markcenter = false;
                        checkPosition(CenterLine, centerI);
                        ResetBool(mark1);
                        AudioManager.Instance.PlaySound(22);
                    }
                }

                if (Right_Move)
                {
                    if (RightLine[i].Value == RightResult)
                    {
                        rightValue = RightLine[i].Value;
                        righti = i;
                    }

                    rightYY = RightLine[i].transform.localPosition.y - Move_Y;
                    if (rightYY < -140f && rightYY > -200f)
                    {
                        RightLine[i].transform.localScale = Vector3.one;
                    }
                    else
                    {
                        RightLine[i].transform.localScale = new Vector3(0.95f, 0.95f, 0.95f);
                    }

                    if (rightYY <= -400)
                    {
                        if (i == RightLine.Count - 1)
                        {
                            rightYY = RightLine[0].transform.localPosition.y + (150f - Move_Y);
                        }
                        else
                        {
                            rightYY = RightLine[i + 1].transform.localPosition.y + (150f - Move_Y);
                        }
                    }
                    // Same realignment as the center column, gated on the center reel stopping and
                    // tracked by mark2.
                    if (!Center_Move && markright == false)
                    {
                        markright = true;
                        righty = RightLine[righti].transform.localPosition.y;
                    }

                    if (!Center_Move && mark2[i] == false)
                    {
                        mark2[i] = true;
                        rightYY = rightYY - righty + 150f;
                        if (rightYY < -400)
                        {
                            rightYY += 2400f;
                        }
                        else if (rightYY > 2000)
                        {
                            rightYY -= 2400f;
                        }
                    }
                    RightLine[i].transform.localPosition = new Vector3(0, rightYY, 0);
                    // The right reel's stop ends the spin: it re-enables spinning, snaps the
                    // column, sends the reward to the server, then saves the pre-reward balance
                    // and adds the reward locally.
                    if (RightLine[i].Value == RightResult && (rightYY < -140 && rightYY > -200) && (!Center_Move))
                    {
                        AudioManager.Instance.StopSound(25);
                        AudioManager.Instance.PlaySound(23);
                        Right_Move = false;

                        ResetBool(mark2);
                        IsSpin = true;
                        checkPosition(RightLine, righti);
                        markright = false;

                        AssetStruct tempAssets = new AssetStruct();
                        tempAssets.addCoins(SlotsManager.Instance.addCoinsThis);
                        //奖励发送数据服务器
                        PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqGetTurntableReward(tempAssets.ToString());

                        NoChangeCoins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                        PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins += SlotsManager.Instance.addCoinsThis;

                        // Win effects and the count-up run only for a positive reward.
                        if (SlotsManager.Instance.addCoinsThis > 0)
                        {
                            StartCoroutine(SetEctShow());
                        }
                        else
                        {
                            WinCoinsLabel.text = "0";
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Checks the position.
    /// </summary>
    /// <param name="LineList">Line list.</param>
    /// <param name="temp">Temp.</param>
    private void checkPosition(List<Item> LineList, int temp)
    {
        // Snaps every item to exact 150-unit spacing anchored on item temp: a is where item 0
        // belongs, and item i goes to a - 150 * i, wrapped by 2400 into -400 to 2000. For example,
        // temp 5 at y -170 gives a = 580, so item 9 would be at -770 and is placed at 1630.
        float a = 0;
        float b = 0;
        a = LineList[temp].transform.localPosition.y + 150 * temp;

        for (int i = 0; i < LineList.Count; i++)
        {
            b = LineList[i].transform.localPosition.y;
            // Items already in place are left untouched.
            if (b != a - (i) * 150)
            {
                if (a - (i) * 150 > 2000f)
                {
                    LineList[i].transform.localPosition = new Vector3(0, a - (i) * 150 - 2400, 0);
                }
                else if (a - (i) * 150 < -400)
                {
                    LineList[i].transform.localPosition = new Vector3(0, a - (i) * 150 + 2400, 0);
                }
                else
                    LineList[i].transform.localPosition = new Vector3(0, a - (i) * 150, 0);
            }
        }

    }

    /// <summary>
    /// Clears a once-per-item flag array; a null or empty array is ignored.
    /// </summary>
    private void ResetBool(bool[] mark)
    {
        if (mark == null || mark.Length == 0)
        {
            return;
        }

        for (int i = 0; i < mark.Length; i++)
        {
            mark[i] = false;
        }
    }
    /// <summary>
    /// Raises the press rule user interface handler event.
    /// </summary>
    public void OnPressRuleUIHandler()
    {
        UIManager.Instance.CreateUI("PopUpSlotMachineRuleUI");
    }

    /// <summary>
    /// Raises the press less B handler event.
    /// </summary>
    public void OnPressLessBETHandler()
    {
        AudioManager.Instance.PlaySound(26);

        // Finds the current bet in BET and steps down one; at the lowest bet, or if no BET value
        // matches the label, the bet stays unchanged.
        for (int i = 0; i < BET.Length; i++)
        {
            if (BET[i] == int.Parse(BetLabel.text))
            {
                if (i != 0)
                {
                    BetLabel.text = BET[i - 1].ToString();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Raises the press add B handler event.
    /// </summary>
    public void OnPressAddBETHandler()
    {
        AudioManager.Instance.PlaySound(26);
        // Steps up one BET entry and stays at the highest.
        for (int i = 0; i < BET.Length; i++)
        {
            if (BET[i] == int.Parse(BetLabel.text))
            {
                if (i != BET.Length - 1)
                {
                    BetLabel.text = BET[i + 1].ToString();
                }
                break;
            }
        }
    }

    /// <summary>
    /// Raises the press max B handler event.
    /// </summary>
    public void OnPressMaxBETHandler()
    {
        AudioManager.Instance.PlaySound(26);
        BetLabel.text = BET[BET.Length - 1].ToString();
    }

    /// <summary>
    /// Raises the press spin handler event.
    /// </summary>
    public void OnPressSpinHandler()
    {
        // The click sound plays even when a spin is already running.
        AudioManager.Instance.PlaySound(20);

        // IsSpin is false from spin start until the right reel stops, so presses during a spin are
        // ignored.
        if (!IsSpin)
            return;

        // Not enough coins for the bet: queues a warning whose confirm opens the shop on its gold
        // tab and whose cancel only hides the warning.
        if (int.Parse(BetLabel.text) > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins)
        {
            //提示充值
            WarnningStruct tempwarnning = new WarnningStruct(JsonManager.Instance.languageConfigure[420], JsonManager.Instance.languageConfigure[522],
                () =>
                {
                    UIManager.Instance.CreateUI("ShopUI");
                    UIManager.Instance.Hide("WarnningUI");
                    (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
                    //立马这个UI的deth设置显示的最高值，防止被商店UI覆盖掉了
                    if ((UIManager.Instance.GetUI("ShopUI") as ShopUI).GetComponent<UIPanel>().depth == EctPanel.depth)
                    {
                        (UIManager.Instance.GetUI("ShopUI") as ShopUI).GetComponent<UIPanel>().depth = EctPanel.depth + 1;
                    }
                },
                () =>
                {
                    UIManager.Instance.Hide("WarnningUI");
                },
                1, 0
                );
            WarnningUI.AddWarnning(tempwarnning);
        }
        else
        {
            // Stops the big-win sound, pulses the lever animation and clears the previous result's
            // effects before the reels start.
            AudioManager.Instance.StopSound(24);
            StartCoroutine(WaitPlaySlotAxis());
            IsSpin = false;
            IsMove = true;
            lastTime = -1;
            LeftAndRightLightObj.SetBool("IsWinning", false);
            SetDefaultValue();

            // After the first spin, the left reel needs two wraps instead of three.
            if (LeftLoopNum == 0)
            {
                LeftLoopNum = 2;
            }

            Left_Move = true;
            Center_Move = true;
            Right_Move = true;

            // StartSlot must run before the result fields are read; they hold the target symbol
            // for each reel.
            SlotsManager.Instance.StartSlot(int.Parse(BetLabel.text));
            //获取服务器随机数 
            LeftResult = SlotsManager.Instance.resultNuma;
            CenterResult = SlotsManager.Instance.resultNumb;
            RightResult = SlotsManager.Instance.resultNumc;
            Debug.Log(LeftResult + " " + CenterResult + " " + RightResult);

            //做数据库的操作
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqUesCoins(int.Parse(BetLabel.text));
            // Deducts the bet locally right after requesting the server deduction, then refreshes
            // the balance label.
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins -= int.Parse(BetLabel.text);
            MyCoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "slot_total_number", "during_game", int.Parse(BetLabel.text));
            }
            else
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "slot_total_number", "mainmenu_game", int.Parse(BetLabel.text));
            }
            // Per-bet analytics events and the static counters that OnPressCloseHandler later
            // reports.
            if (int.Parse(BetLabel.text) == 50)
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "50", "all", 1L);
                times_50++;
            }
            if (int.Parse(BetLabel.text) == 500)
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "500", "all", 1L);
                times_500++;
            }
            if (int.Parse(BetLabel.text) == 5000)
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "5000", "all", 1L);
                times_5k++;
            }
            if (int.Parse(BetLabel.text) == 50000)
            {
                AnalyticsManager.Instance.CustomEvent("Slot", "50000", "all", 1L);
                times_50k++;
            }
        }
    }

    /// <summary>
    /// Holds the animator's IsMove flag for 0.2 s so the lever motion plays once.
    /// </summary>
    IEnumerator WaitPlaySlotAxis()
    {
        SpainAni.SetBool("IsMove", true);
        yield return new WaitForSeconds(0.2f);
        SpainAni.SetBool("IsMove", false);
    }

    //获得奖励的时候做表现
    IEnumerator SetEctShow()
    {
        // Shows the title and side effects and lights the winning reels; after 2 s it swaps the
        // lights for the reward label and starts the count-up. If a new spin has started by then
        // (Left_Move true), the count-up is cancelled. Otherwise m below 10 plays the big-win
        // effect and sound, and any other m sends coin particles toward CoinsTrans.
        NGUITools.SetActive(TitleEct.gameObject, true);
        TitleEct.SetBool("IsWinning", true);
        LeftAndRightLightObj.SetBool("IsWinning", true);
        NGUITools.SetActive(LeftEctObj, true);
        NGUITools.SetActive(RightEctObj, true);
        SetLightShow();
        yield return new WaitForSeconds(2f);
        NGUITools.SetActive(LeftLightObj, false);
        NGUITools.SetActive(CenterLightObj, false);
        NGUITools.SetActive(RightLightObj, false);
        NGUITools.SetActive(SlotRewardLabel.gameObject, true);
        ChangeCoins = true;
        if (Left_Move == false)
        {
            if (SlotsManager.Instance.m < 10)
            {
                NGUITools.SetActive(BigWinEct, true);
                AudioManager.Instance.PlaySound(24);
                NGUITools.SetActive(MaxLevelEct.gameObject, true);
                MaxLevelEct.Play();
            }
            else
            {
                NGUITools.SetActive(MinLevelEct.gameObject, true);
                MinLevelEct.Play(MinLevelEct.transform, CoinsTrans, 10);
            }
        }
        else
        {
            ChangeCoins = false;
        }
    }

    /// <summary>
    /// Hides the reward label after the given delay.
    /// </summary>
    IEnumerator WaitHideSoltReward(float timer)
    {
        yield return new WaitForSeconds(timer);
        NGUITools.SetActive(SlotRewardLabel.gameObject, false);
    }

    /// <summary>
    /// x1=0, x2=1,x5=2,x10=3,x25=4,x50=5,x100=6,x1000=7,免费=8,小火箭=9,大火箭=10,东风123=11
    /// </summary>
    private void SetLightShow()
    {
        // An m of 6 or below, or 8, lights all three reels; 9 lights the first reel whose result
        // is 0; 11 lights none. Any other m lights the matching pair of reels, and none if all
        // three match or none do.
        AudioManager.Instance.PlaySound(27);
        if (SlotsManager.Instance.m <= 6 || SlotsManager.Instance.m == 8)
        {

            NGUITools.SetActive(LeftLightObj, true);
            NGUITools.SetActive(CenterLightObj, true);
            NGUITools.SetActive(RightLightObj, true);

        }
        else if (SlotsManager.Instance.m == 9)
        {
            if (LeftResult == 0)
            {
                NGUITools.SetActive(LeftLightObj, true);
            }
            else if (CenterResult == 0)
            {
                NGUITools.SetActive(CenterLightObj, true);
            }
            else if (RightResult == 0)
            {
                NGUITools.SetActive(RightLightObj, true);
            }
        }
        else if (SlotsManager.Instance.m == 11)
        {

        }
        else
        {
            if (LeftResult == CenterResult && LeftResult != RightResult)
            {
                NGUITools.SetActive(LeftLightObj, true);
                NGUITools.SetActive(CenterLightObj, true);
            }
            else if (LeftResult != CenterResult && LeftResult == RightResult)
            {
                NGUITools.SetActive(LeftLightObj, true);
                NGUITools.SetActive(RightLightObj, true);
            }
            else if (LeftResult != CenterResult && CenterResult == RightResult)
            {
                NGUITools.SetActive(CenterLightObj, true);
                NGUITools.SetActive(RightLightObj, true);
            }
        }
    }

    /// <summary>
    /// 设置各个物体的默认值
    /// </summary>
    private void SetDefaultValue()
    {
        // Zeroes the win label, blanks the reward label and hides every light and win effect; runs
        // on open and at each spin.
        WinCoinsLabel.text = "0";
        SlotRewardLabel.text = string.Empty;
        NGUITools.SetActive(LeftLightObj, false);
        NGUITools.SetActive(CenterLightObj, false);
        NGUITools.SetActive(RightLightObj, false);
        NGUITools.SetActive(TitleEct.gameObject, false);
        NGUITools.SetActive(BigWinEct, false);
        NGUITools.SetActive(MinLevelEct.gameObject, false);
        NGUITools.SetActive(MaxLevelEct.gameObject, false);
        NGUITools.SetActive(SlotRewardLabel.gameObject, false);
        NGUITools.SetActive(LeftEctObj, false);
        NGUITools.SetActive(RightEctObj, false);
    }

    //控制转动转动移动值
    float leftYY;
    /// <summary>
    /// Scratch y positions reused for each item inside Update's reel loop.
    /// </summary>
    float centerYY;
    float rightYY;
    /// <summary>
    /// Units each moving item drops per frame; the 150 spacing and the 60-unit stop window are
    /// sized around this 30.
    /// </summary>
    float Move_Y = 30f;

    /// <summary>
    /// One flag per item so the realignment shift in Update is applied only once per stop; mark2
    /// serves the right column.
    /// </summary>
    bool[] mark1 = new bool[16];//防止闪
    bool[] mark2 = new bool[16];
}
