/*
 * Drives one seat at a three-seat table: it keeps the seat's chip balance, the public balls it has
 * drawn and their running total, and mirrors each server-driven event on its labels, icons and
 * timer. TwentyEightClient maps a seat id to each instance and calls Initialize to show or clear
 * it. At the start of a round it calls StartGame and then StartGameNext, and as results arrive it
 * calls Raise, Call, CoinsChange, ShowFold and ShowHideBall. Balls are laid out in allBallPosition
 * through the shared index field, and the first slot taken each round is handed to HideBallArea.
 * The canActive and isALLIN setters also update the visuals, and firstAction moves to a following
 * seat when this one busts or folds.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClientMap : MonoBehaviour
{
    #region 变量
    /// <summary>
    /// Seat id used by the TwentyEightClient indexer; -1 marks an empty seat so lookups skip it.
    /// </summary>
    public int clientID = -1;                   //此客户端的临时ID
    public string serverID = null;              //此客户端的服务器ID
    /// <summary>
    /// Ids of the public balls in draw order; ShowScore sends them as an array and AddBalls or
    /// StartGame empty it.
    /// </summary>
    private List<int> _allPubBall = new List<int>();//玩家所有的公开球,最后亮牌时使用
    private long startCoins;                    //开局金币（上下底注后）
    private long _coins = 0;                    //此客户端当前拥有的筹码（实际上的）
    /// <summary>
    /// Next free slot in allBallPosition; reset to 0 by StartGame and AddBalls and advanced once
    /// per HideBallArea registration or ball drawn.
    /// </summary>
    private int index = 0;                      //公开球下标
    private bool _canAction;                    //此客户端是否可行动
    /// <summary>
    /// Captured from the label in Initialize and restored by CloseUI after a round has turned it
    /// red.
    /// </summary>
    private Color scoreColor = new Color(191f / 255, 246f / 255, 185f / 255);   //文字颜色
    private Color allScoreColor = new Color(254f / 255, 211f / 255, 0, 1);      //文字颜色
    /// <summary>
    /// Sum of the public ball ids drawn this round, since GetABall adds each id as its value:
    /// drawing 5 then 9 gives 14.
    /// </summary>
    public int count = 0;       //显示数字
    /// <summary>
    /// Decides whether RltResult applies this seat's coin change; Initialize clears it and
    /// StartGameNext sets it from the seat's visibility.
    /// </summary>
    public bool canAddCoins;    //是否可以增加（减少）金币
    /// <summary>
    /// Private ball id: the local seat gets it from the start message, while RltResult derives it
    /// for others as the reported total minus count.
    /// </summary>
    public int hideBallID = 0;  //私有球id
    private bool _isALLIN = false;
    public bool localClient;    //是否是本地客户端
    public float delayTime;
    [SerializeField]
    private Transform coinsTransform;    //筹码的位置
    [SerializeField]
    public Transform[] allBallPosition; //每个客户端球的位置
    /// <summary>
    /// Marks the seat that opens each round; CheckRoundChange reads it, and ShowOverflow or
    /// ShowFold hand it to another seat.
    /// </summary>
    public bool firstAction = false;    //是否是第一操作的玩家
    #endregion
    #region 访问器
    public long coins
    {
        get { return _coins; }
        // Clamps at zero, so a balance of 50 reduced by 80 reads 0 rather than -30.
        set
        {
            _coins = value;
            if (_coins < 0)
            {
                _coins = 0;
            }
        }
    }

    public bool canActive
    {
        get
        {
            return _canAction;
        }
        set
        {
            // Darken runs before the field is written so it can compare the new value with the old
            // one.
            Darken(value);
            _canAction = value;
        }
    }
    public List<int> allPublicBall
    {
        get
        {
            return _allPubBall;
        }
    }
    public int pubBallNumber
    {
        get
        {
            return _allPubBall.Count;
        }
    }

    public bool isALLIN
    {
        get { return _isALLIN; }
        set
        {
            // ShowALLIN compares against the old flag, so it has to run before the assignment.
            ShowALLIN(value);
            _isALLIN = value;
        }
    }
    #endregion
    #region 方法


    #region 开局动作
    /// <summary>
    /// 发球
    /// </summary>
    /// <param name="ballIDs">球ID数组</param>
    public void AddBalls(int[] ballIDs)
    {
        // Rebuilds a seat on reconnect: every per-round field is reset before the server's public
        // balls are replayed.
        isALLIN = false;
        count = 0;
        hideBallID = 0;
        if (_allPubBall == null)
            _allPubBall = new List<int>();
        else
            _allPubBall.Clear();
        firstAction = false;
        index = 0;
        canActive = false;
        // Slot 0 is registered with HideBallArea with id 0; the callback then draws each nonzero
        // id into slots 1, 2 and so on, passing false so a burst shows only when the total reaches
        // 28.
        HideBallArea.instance.ClientRegister(allBallPosition[index++], () =>
        {
            for (int i = 0; i < ballIDs.Length; i++)
            {
                if (ballIDs[i] != 0)
                {
                    // GetABall adds the id to _allPubBall.
                    GetABall(ballIDs[i], false);
                }
            }
        }, this, 0);

    }

    /// <summary>
    /// 开始游戏动作
    /// </summary>
    public void StartGame()
    {
        // Clears the previous round; only a seat visible in the hierarchy becomes able to act,
        // which limits StartGameNext and its ante to present players.
        isALLIN = false;
        count = 0;
        hideBallID = 0;
        if (_allPubBall == null)
            _allPubBall = new List<int>();
        else
            _allPubBall.Clear();
        firstAction = false;
        index = 0;
        canActive = gameObject.activeInHierarchy;
    }
    /// <summary>
    /// 开始游戏下注
    /// </summary>
    public void StartGameNext()
    {
        // Only seats that StartGame left active take a slot and pay; the payment itself happens in
        // the HideBallArea callback.
        if (canActive && gameObject.activeInHierarchy)
        {
            HideBallArea.instance.ClientRegister(allBallPosition[index++], () =>
            {
                canAddCoins = gameObject.activeInHierarchy;
                if (gameObject.activeInHierarchy)
                {
                    // Deducts one stake for every player counted at start, in two steps: with 3
                    // players and a room stake of 100, 200 then 100 come off, 300 in all, while
                    // ChangeCoins animates a single stake.
                    coins -= (TwentyEightClient.instance.playerCountOnStart - 1) * _28Data.GetRoomStake();
                    coins -= _28Data.GetRoomStake();
                    coinsLabel.text = coins.ToString();
                    GlobalUI.instance.ChangeCoins(_28Data.GetRoomStake(), coinsTransform);
                    // The public score starts at 0, and since count is 0 the lower label shows the
                    // private ball alone.
                    scoreLabel.text = 0.ToString();
                    if (allscoreLabel != null)
                        allscoreLabel.text = (count + hideBallID).ToString();
                }
            }, this, hideBallID);
        }

        // Tells HideBallArea which seat opens the round; RltStartGame sets firstAction before
        // calling this.
        if (firstAction == true)
        {
            HideBallArea.instance.firstClient = this;
        }
    }
    #endregion

    #region 玩家动作
    #region 玩家下注动作
    /// <summary>
    /// 加注
    /// </summary>
    /// <param name="stake">加注分数</param>
    /// <param name="ballID">是否获取球(若不获取该球，请输入0。获取球请输入球ID)</param>
    public void Raise(long stake, int ballID = 0)
    {
        // The setter clamps the balance, so a raise larger than it leaves 0.
        coins -= stake;

        //加注
        if (ballID == 0)
        {
            hole.Display(JsonManager.Instance.languageConfigure[818]);
        }
        //加注且添加公开球
        else
        {
            hole.Display(JsonManager.Instance.languageConfigure[817]);
        }

        if (ballID != 0)
            GetABall(ballID);

        // Both the seat's chip animation and the table stake receive the full raise amount.
        GlobalUI.instance.ChangeCoins(stake, coinsTransform);
        GlobalUI.instance.ChangeStake(stake);

        coinsLabel.text = coins.ToString();
    }

    /// <summary>
    /// 跟注
    /// </summary>
    /// <param name="coins">跟注分数</param>
    /// <param name="ballID">是否获取球(若不获取该球，请输入0。获取球请输入球ID)</param>
    /// <param name="allin">是否all in</param>
    public void Call(long coins, int ballID = 0, bool allin = false)
    {
        // The parameter shadows the property, hence this.coins for the balance.
        this.coins -= coins;
        // A call that empties the balance skips the chip animation and is treated as all-in below.
        if (this.coins != 0)
            GlobalUI.instance.ChangeCoins(coins, coinsTransform);

        coinsLabel.text = this.coins.ToString();

        //all in
        if (allin || this.coins == 0)
        {
            // An all-in shows only the marker: no hole text is set and no ball is drawn here, even
            // if ballID is nonzero.
            isALLIN = true;
            allin = true;
        }
        //跟注不加牌
        else if (ballID == 0)
        {
            hole.Display(JsonManager.Instance.languageConfigure[818]);
        }
        //跟注且加牌
        else
        {
            hole.Display(JsonManager.Instance.languageConfigure[817]);
            GetABall(ballID);
        }
    }
    #endregion

    #region add coins
    public void CoinsChange(long change, bool winner = false)
    {
        // The change is signed; the setter clamps a loss at 0.
        coins += change;
        // Any winner gets the highlight, but only the local player also gets the win amount popup.
        if (winner && localClient)
        {
            OpenWinHead();
            GlobalUI.instance.ShowWin(change);
        }
        else if (winner)
        {
            OpenWinHead();
        }
        coinsLabel.text = coins.ToString();
    }
    #endregion

    #region 加牌动作
    /// <summary>
    /// 改变展示分数
    /// </summary>
    /// <param name="score"></param>
    private void SetScore(int score)
    {
        // 28 is the same threshold GetABall uses for a burst, so the public score turns red there.
        if (score >= 28)
        {
            scoreLabel.color = Color.red;
        }
        scoreLabel.text = score.ToString();
    }
    /// <summary>
    /// 改变下方赢的话展示的分数
    /// </summary>
    /// <param name="score"></param>
    private void SetAllScore(int score)
    {
        if (allscoreLabel != null)
        {
            // The lower label turns red from 29, one above the public threshold.
            if (score >= 29)
            {
                allscoreLabel.color = Color.red;
            }
            allscoreLabel.text = score.ToString();
        }
    }

    /// <summary>
    /// 入场动作
    /// </summary>
    /// <param name="ballID">球ID</param>
    public void GetABall(int ballID, bool overflow = false)
    {
        // The total changes at once, so the burst check below sees it before the move animation
        // ends; the labels change only in the callback.
        count += ballID;
        _allPubBall.Add(ballID);
        // Each ball takes the next slot after any already used, including the one registered with
        // HideBallArea.
        _28BallUnit.GetBallFromID(ballID, false).MoveTo(allBallPosition[index++], () =>
        {
            SetScore(count);
            SetAllScore(count + hideBallID);
        });
        // A total of 28 or more busts: drawing 15 then 13 gives 28 and calls ShowOverflow.
        if (overflow || count >= 28)
        {
            ShowOverflow();
        }
    }
    #endregion

    #region 亮牌动作
    /// <summary>
    /// 展示私有球
    /// </summary>
    /// <param name="hideBall"></param>
    public void ShowScore(int hideBall)
    {
        // The local seat already holds its private id, while for other seats the value from the
        // server message is used.
        if (localClient == true)
            GlobalUI.instance.ShowScore(_allPubBall.ToArray(), hideBallID);
        else
            GlobalUI.instance.ShowScore(_allPubBall.ToArray(), hideBall);
    }
    #endregion

    #region 行动结束或开始
    /// <summary>
    /// 开始行动动作
    /// </summary>
    public void Action()
    {
        // When this seat opens the round, the round counter moves before the timer starts.
        CheckRoundChange();
        if (localClient && canActive)
        {
            // 显示按键
            GlobalUI.instance.ShowButtons();
            AudioManager.Instance.PlayNumberVoice(149);
            // Both branches run the 15 second ring; only the local player also gets the buttons
            // and the voice cue.
            StartCoroutine(CutDown(15.0f));
        }
        else if (canActive)
        {
            StartCoroutine(CutDown(15.0f));
        }
    }
    /// <summary>
    /// Cleared by EndAction; CutDown polls it each frame and stops once it is false.
    /// </summary>
    private bool cutDownSwitch = false;
    [SerializeField]
    public void EndAction()
    {
        cutDownSwitch = false;
        timer.gameObject.SetActive(false);
    }
    #endregion

    #region 爆掉或弃牌
    /// <summary>
    /// 爆掉动作
    /// </summary>
    private void ShowOverflow()
    {
        // Bursting takes the seat out of play: canActive false also keeps it out of the reveal in
        // RltResult and makes RltChangeTurn count it as gone.
        icon.DisplayIcon(_28IconType.burst);
        canActive = false;
        if (localClient)
        {
            GlobalUI.instance.CloseButtons();
        }
        if (firstAction == true)
        {
            // Exceptions from these lookups are swallowed, so if no following seat is mapped the
            // flag is simply not handed on.
            try
            {
                // The next seat may be unmapped; the lookup then returns null and the seat after it
                // is used.
                var next = TwentyEightClient.instance[(clientID + 1) % 3];
                if (next == null)
                    next = TwentyEightClient.instance[(clientID + 2) % 3];
                next.firstAction = true;
            }
            catch
            {
            }
        }
    }
    /// <summary>
    /// 弃牌动作
    /// </summary>
    public void ShowFold()
    {
        // Like ShowOverflow, but only the seat at (clientID + 1) % 3 is tried; if that lookup
        // returns null the exception is swallowed and no seat gets firstAction.
        icon.DisplayIcon(_28IconType.fold);
        canActive = false;
        if (localClient)
        {
            GlobalUI.instance.CloseButtons();
        }
        if (firstAction == true)
        {
            try
            {
                TwentyEightClient.instance[(clientID + 1) % 3].firstAction = true;
            }
            catch
            {

            }
        }
    }
    #endregion

    #region all in
    /// <summary>
    /// 执行all in动作。若为false不执行，若为true且为第一次才可执行
    /// </summary>
    /// <param name="isALLIN"></param>
    private void ShowALLIN(bool isALLIN)
    {
        // Returns for false, and for true when already all-in, so the marker turns on only at the
        // change from false to true; CloseUI and Darken hide it.
        if (isALLIN == false || isALLIN == _isALLIN && isALLIN == true)
            return;
        allin.SetActive(true);
    }
    #endregion

    #region 初始化用户信息（通过serverID）
    /// <summary>
    /// 初始化。
    /// <para>给客户端赋值server id后执行</para>
    /// <para>如果为本地客户端，使用本地信息</para>
    /// <para>如果非本地客户端，通过serverID从服务器加载此客户端的信息</para>
    /// </summary>
    public void Initialize()
    {
        // An empty serverID means the seat is vacant; RltPlayerLeave and CutDownController use
        // this to clear seats.
        if (!string.IsNullOrEmpty(serverID))
        {
            if (localClient == true)
            {
                // For the local seat, once the icon loads the balance is replaced by the player's
                // stored coins, overriding any value set from the server.
                PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl,
                    (icon) =>
                    {
                        headIcon.mainTexture = icon;
                        nameLabel.text = PlayerDataManager.Instance.currRoledata.userbase.NickName.ToString();
                        coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                        coinsLabel.text = coins.ToString();
                    }
                );
            }
            else
            {
                // A remote player's profile is loaded by serverID first, then the icon, and the
                // name is set in the inner callback.
                RoleData data = new RoleData();
                data.serverID = serverID;
                data.userbase.Load(serverID, () =>
                {
                    data.LoadIcon(serverID, (t) =>
                    {
                        headIcon.mainTexture = t;
                        nameLabel.text = data.userbase.NickName.ToString();
                    });
                }, null, true);
            }

            coinsLabel.text = coins.ToString();
            // The labels' current colours are saved as the ones CloseUI returns to.
            scoreColor = scoreLabel.color;
            scoreLabel.text = "0";
            if (allscoreLabel != null)
            {
                allscoreLabel.text = 0.ToString();
                allScoreColor = allscoreLabel.color;
            }
            hideBallID = 0;
            // A shown seat starts able to act; callers such as RltPlayerComeIn set it back to
            // false when needed.
            canActive = true;
            canAddCoins = false;
            // Hides the timer and win markers left from any earlier round.
            HeadClose();

            hole.SetActive(false);
            this.gameObject.SetActive(true);
        }
        else
        {
            this.gameObject.SetActive(false);
            canAddCoins = false;

            // Resetting the id to -1 keeps the indexer from returning this hidden seat.
            clientID = -1;
            coinsLabel.text = string.Empty;
            scoreLabel.color = scoreColor;
            _allPubBall.Clear();
            scoreLabel.text = 0.ToString();
            count = 0;
            hideBallID = 0;
        }
        coinsLabel.text = coins.ToString();
    }
    #endregion

    /// <summary>
    /// 关闭本局的显示
    /// </summary>
    public void CloseUI()
    {
        // Clears per-round visuals; setting isALLIN false goes through ShowALLIN, which returns
        // early, so the marker is hidden directly above.
        icon.SetActive(false);
        allin.SetActive(false);
        isALLIN = false;
        scoreLabel.color = scoreColor;
        scoreLabel.text = "0";
        if (allscoreLabel != null)
        {
            allscoreLabel.text = "0";
            allscoreLabel.color = allScoreColor;
        }
        winnerg.SetActive(false);
        win.SetActive(false);
        winci.SetActive(false);
    }

    public void ShowHideBall()
    {
        Debug.Log($"客户端号(clientID)={clientID}的映射,私有球id={hideBallID}，总分数为{count + hideBallID}");
        // hideBallUnit is assigned at runtime; any exception from ChangeID is swallowed so the
        // score labels still update.
        try
        {
            hideBallUnit.ChangeID(hideBallID);
        }
        catch
        {
        }
        // Remote seats show their full total on the main label, red from 29; the local seat keeps
        // its split public and total labels.
        if (localClient == false)
        {
            scoreLabel.text = (count + hideBallID).ToString();
            if (count + hideBallID >= 29)
            {
                scoreLabel.color = Color.red;
            }
        }
    }
    private void Darken(bool canAction)
    {
        // Called from the canActive setter before the field changes, so it acts only when the
        // value flips; on becoming able to act, the fold or burst icon and the all-in marker are
        // cleared.
        if (canAction == _canAction)
            return;
        if (canAction)
        {
            icon.DisplayIcon(_28IconType.none);
            allin.SetActive(false);
        }
    }
    public void CheckRoundChange()
    {
        // When the opening seat starts a turn, 1 is passed to GlobalUI.ChangeRound.
        if (firstAction)
        {
            GlobalUI.instance.ChangeRound(1);
        }
    }
    System.Collections.IEnumerator CutDown(float time)
    {
        // The ring drains from full over time seconds, about 1/15 per second with 15; the loop
        // never ends on its own, only when EndAction clears the switch.
        cutDownSwitch = true;
        timer.gameObject.SetActive(true);
        timer.fillAmount = 1.0f;
        while (true)
        {
            yield return new WaitForEndOfFrame();
            timer.fillAmount -= Time.deltaTime / time;
            if (cutDownSwitch == false)
            {
                break;
            }
        }
    }
    void HeadClose()
    {
        timer.gameObject.SetActive(false);
        win.SetActive(false);
        winci.SetActive(false);
        winnerg.SetActive(false);
    }
    /// <summary>
    /// Hides the timer and shows the three winner markers, then has GlobalUI focus on this seat's
    /// chips.
    /// </summary>
    void OpenWinHead()
    {
        timer.gameObject.SetActive(false);
        win.SetActive(true);
        winci.SetActive(true);
        winnerg.SetActive(true);
        GlobalUI.instance.FocueWinner(coinsTransform);
    }
    #endregion
    #endregion
    [SerializeField]
    private UILabel coinsLabel;
    [SerializeField]
    private UILabel nameLabel;
    [SerializeField]
    private UILabel scoreLabel;
    [SerializeField]
    private UILabel allscoreLabel;
    [HideInInspector]
    public _28BallUnit hideBallUnit;

    [SerializeField]
    private _28Icon icon;
    [SerializeField]
    private _28Hole hole;
    [SerializeField]
    private _28AllIn allin;

    [SerializeField]
    private UITexture headIcon;
    [SerializeField]
    private UISprite timer;
    [SerializeField]
    private GameObject win;
    [SerializeField]
    private GameObject winci;
    [SerializeField]
    private GameObject winnerg;
}
