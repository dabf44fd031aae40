/*
 * Keeps the client-side state of a three-seat table and turns each server result message into
 * updates on the ClientMap seats. The two room-entry handlers load the Test scene and store the
 * message with the step that will apply it. Until that scene is active, every other handler's
 * message is queued by RltDetech, and ClientInitialize runs the stored step and then replays the
 * queue. Seats are placed relative to this player: clientMaps[0] is the local seat, clientMaps[1]
 * holds id (theClientID + 2) % 3 and clientMaps[2] holds (theClientID + 1) % 3. Outgoing actions
 * are sent as request objects through the room session.
 */
using System.Collections.Generic;
using UnityEngine;
using Protocol;
using UnityEngine.SceneManagement;
//28玩家管理器
public class TwentyEightClient
{
    //28玩家管理器单例
    private static TwentyEightClient _instance = null; 
    //获取房间玩家管理器单例静态属性
    public static TwentyEightClient instance
    {
        // Created lazily on first access and held in a static field, so the same instance survives
        // scene loads.
        get
        {
            if (_instance != null)
            {
                return _instance;
            }
            else
            {
                _instance = new TwentyEightClient();
                return _instance;
            }
        }
    }
    private TwentyEightClient() { }

    /// <summary>
    /// Count of visible seats, recomputed at start, on join and on leave; StartGameNext uses it for
    /// the ante.
    /// </summary>
    public int playerCountOnStart = 1; //开始时玩家人数

    //RTL队列
    private Queue<RltProtocolBase> rlt = new Queue<RltProtocolBase>();

    public int theClientID;  //本客户端的ID
    public ClientMap[] clientMaps;    //所有玩家

    /// <summary>
    /// Matches on clientID rather than array index and returns null when nothing matches;
    /// clientMaps must be assigned before any lookup.
    /// </summary>
    public ClientMap this[int id]    //根据ID获取玩家
    {
        get
        {
            foreach (ClientMap c in clientMaps)
            {
                if (c.clientID == id)
                {
                    return c;
                }
            }
            return null;
        }
    }

    public bool gaming = false; //是否开始游戏
    public long stake;          //此次游戏的倍数

    /// <summary>
    /// Kept from RltResult so that RltShowScore can reveal the winner's balls.
    /// </summary>
    private int winnerID;
    /// <summary>
    /// Seat whose timer is running; RltChangeTurn ends its action before moving on.
    /// </summary>
    private int currentActionID;

    #region 发送请求
    /// <summary>
    /// 跟注请求
    /// </summary>
    public void Call(bool getBall, bool isALLIN, long coins)
    {
        Req28Call req = new Req28Call(coins, isALLIN, getBall);
        PlayerIOBlackJackRoomSessionManager.Instance.SendMsg(req);
    }
    /// <summary>
    /// 加注请求
    /// </summary>
    public void Raise(bool getball, long stake)
    {
        Req28Raise req = new Req28Raise(stake, getball);
        PlayerIOBlackJackRoomSessionManager.Instance.SendMsg(req);
    }
    /// <summary>
    /// 弃牌请求
    /// </summary>
    public void GiveUp()
    {
        Req28Fold req = new Req28Fold();
        PlayerIOBlackJackRoomSessionManager.Instance.SendMsg(req);
    }
    /// <summary>
    /// 亮牌请求
    /// </summary>
    public void ShowScore()
    {
        PlayerIOBlackJackRoomSessionManager.Instance.SendMsg(new Req28ShowScore());
    }
    #endregion

    #region 开始游戏流程
    /// <summary>
    /// Step to run once the scene is ready, paired with rltbase, the message it will receive.
    /// </summary>
    private System.Action<RltProtocolBase> initia;
    private RltProtocolBase rltbase;
    /// <summary>
    /// 第一步，进入房间，加载场景并缓存开局信息
    /// </summary>
    public void RltGoRoomStart(RltProtocolBase rlt)
    {
        // The message is held rather than applied because the seats belong to the scene being
        // loaded.
        SceneManager.LoadScene("Test");
        initia = Start1;
        rltbase = rlt;
    }
    /// <summary>
    /// 第二步，收到LT的返回
    /// </summary>
    private void Start1(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        gaming = false;
        stake = _28Data.GetRoomStake();
        GlobalUI.instance.ChangeStake(stake);
        Rlt28GoRoomStart rr = (Rlt28GoRoomStart)rlt;

        string[] serverIDs = Format28.ToArray<string>(rr.serverID);
        long[] serverCoins = Format28.ToArray<long>(rr.coins);

        theClientID = rr.currentID;

        //local
        clientMaps[0].localClient = true;
        clientMaps[0].clientID = theClientID;
        // Ids index the server arrays directly, so serverIDs and coins need entries for ids 0 to
        // 2.
        clientMaps[0].serverID = serverIDs[theClientID];
        clientMaps[0].coins = serverCoins[theClientID];
        clientMaps[0].canActive = true;

        //other
        int cli = (theClientID + 2) % 3;
        // With theClientID 1, this seat gets id 0 and clientMaps[2] gets id 2.
        clientMaps[1].clientID = cli;
        clientMaps[1].serverID = serverIDs[cli];
        clientMaps[1].coins = serverCoins[cli];
        clientMaps[1].canActive = true;

        //other
        int cli2 = (theClientID + 1) % 3;
        clientMaps[2].clientID = cli2;
        clientMaps[2].serverID = serverIDs[cli2];
        clientMaps[2].coins = serverCoins[cli2];
        clientMaps[2].canActive = true;

        // Initialize shows seats with a serverID and hides the rest, so the loop below counts
        // filled seats.
        foreach (ClientMap c in clientMaps)
        {
            c.Initialize();
        }

        int playerCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (clientMaps[i].gameObject.activeInHierarchy)
                playerCount++;
        }
        playerCountOnStart = playerCount;

        // A non-negative remaining time from the server continues that countdown; otherwise a 5
        // second one starts only with two or more players.
        if (rr.remainTime >= 0)
        {
            CutDownController.instance.CutDown(rr.remainTime);
        }
        else if (playerCount >= 2)
        {
            CutDownController.instance.CutDown(5.0f);
        }
    }
    #endregion

    #region 重回游戏流程
    public void RltGoRoomGaming(RltProtocolBase rlt)
    {
        SceneManager.LoadScene("Test");
        initia = Start2;
        rltbase = rlt;
    }
    /// <summary>
    /// Restores a round that is already under way after rejoining.
    /// </summary>
    private void Start2(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        gaming = true;
        Rlt28GoRoomGaming rr = (Rlt28GoRoomGaming)rlt;

        string[] serverIDs = Format28.ToArray<string>(rr.serverID);
        long[] serverCoins = Format28.ToArray<long>(rr.coins);

        theClientID = rr.currentID;
        currentActionID = rr.activeClientID;

        GlobalUI.instance.currentRound = rr.round;

        Dictionary<int, int[]> pubBalls = Format28.GetArrayDictionary<int, int>(rr.clientIDAndBallsID);

        //local
        clientMaps[0].localClient = true;
        clientMaps[0].clientID = theClientID;
        // The local serverID comes from stored player data, not from the message.
        clientMaps[0].serverID = PlayerDataManager.Instance.currRoledata.serverID;
        clientMaps[0].coins = serverCoins[theClientID];
        clientMaps[0].canActive = false;
        clientMaps[0].firstAction = false;

        //other
        int cli = (theClientID + 2) % 3;
        clientMaps[1].clientID = cli;
        clientMaps[1].serverID = serverIDs[cli];
        clientMaps[1].coins = serverCoins[cli];
        clientMaps[1].canActive = true;
        clientMaps[1].firstAction = false;

        //other
        int cli2 = (theClientID + 1) % 3;
        clientMaps[2].clientID = cli2;
        clientMaps[2].serverID = serverIDs[cli2];
        clientMaps[2].coins = serverCoins[cli2];
        clientMaps[2].canActive = true;
        clientMaps[2].firstAction = false;

        // Initialize clears canAddCoins, so this assignment is overwritten; only the two
        // assignments after the loop keep true, and the local seat is set false again below.
        clientMaps[0].canAddCoins = true;
        foreach (ClientMap c in clientMaps)
        {
            c.Initialize();
        }
        clientMaps[1].canAddCoins = true;
        clientMaps[2].canAddCoins = true;

        this[rr.firstActID].firstAction = true;

        foreach (KeyValuePair<int, int[]> ss in pubBalls)
        {
            if (ss.Value != null)
            {
                // Each seat with a ball list is reset and its public balls redrawn; a null list
                // leaves that seat as it is.
                this[ss.Key].AddBalls(ss.Value);
            }
        }

        HideBallArea.instance.SendHideBall(false);

        stake = rr.stake;

        GlobalUI.instance.SetJackPot();
        GlobalUI.instance.ChangeStake(rr.stake);
        GlobalUI.instance.ChangeCoins(rr.stakes, null);

        // The local seat stays out of play and out of coin changes for the rest of this round,
        // then the player whose turn it is resumes.
        this[theClientID].canAddCoins = false;
        this[theClientID].canActive = false;
        this[currentActionID].Action();
    }
    #endregion

    #region 加注
    public void RltRaise(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;

        Rlt28Raise rr = (Rlt28Raise)rlt;

        // The raised amount becomes the current stake before the seat applies it.
        stake = rr.stake;
        this[rr.focusID].Raise(rr.stake, rr.ballID);
    }
    #endregion
    #region 跟注
    public void RltCall(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        Rlt28Call rr = (Rlt28Call)rlt;

        this[rr.focusID].Call(rr.coins, rr.ballID, rr.isALLIN);
    }
    #endregion
    #region 结算
    public void RltResult(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        GlobalUI.instance.CloseButtons();
        Rlt28Result rr = (Rlt28Result)rlt;

        long[] _coinsChange = Format28.ToArray<long>(rr.winCoins);
        winnerID = rr.winnerID;
        int[] scores = Format28.ToArray<int>(rr.everyCount);
        List<ClientMap> scoreList = new List<ClientMap>();

        // Only seats still shown and in play reveal: a reported total of 25 with public balls
        // summing 18 gives private ball 7.
        for (int i = 0; i < 3; i++)
        {
            ClientMap c = this[i];
            // 断线不能显示私有球
            if (c != null && c.gameObject.activeInHierarchy && c.canActive)
            {
                c.hideBallID = scores[i] - c.count;
                c.ShowHideBall();
                scoreList.Add(c);
            }
        }

        // Coin changes are applied by seat id and only to seats with canAddCoins, and the one
        // matching winnerID gets the winner display.
        for (int i = 0; i < _coinsChange.Length; i++)
        {
            ClientMap c = this[i];
            if (c != null && c.canAddCoins)
            {
                bool isWinner = rr.winnerID == i;
                c.CoinsChange(_coinsChange[i], isWinner);
            }
        }

        JudgmentController.instance.JudgResult(() =>
        {
        }, scoreList.ToArray());
        gaming = false;
        GlobalUI.instance.CloseUI();
    }
    #endregion

    #region 改变行动的人
    public void RltChangeTurn(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        Rlt28ChangeTurn rr = (Rlt28ChangeTurn)rlt;

        // Stops the previous actor's timer; a missing seat throws and the exception is ignored.
        try
        {
            this[currentActionID].EndAction();
        }
        catch
        {
        }

        // Counts seats that are hidden or out of play; with two of three out, for example one fold
        // and one empty seat, no turn is started.
        int leaveCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (clientMaps[i].gameObject.activeInHierarchy
                && clientMaps[i].canActive)
                continue;
            else
                leaveCount++;
        }

        if (leaveCount == 2)
        {
            return;
        }
        try
        {
            // currentActionID changes only if Action did not throw.
            this[rr.currentID].Action();
            currentActionID = rr.currentID;
        }
        catch
        {
        }
    }
    #endregion
    #region 游戏开始
    public void RltStartGame(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;

        // The per-round reset comes first so StartGame clears each seat before the new private
        // ball and first actor are set.
        stake = _28Data.GetRoomStake();
        GlobalUI.instance.ChangeStake(stake);
        GlobalUI.instance.StartGame();
        foreach (ClientMap c in clientMaps)
        {
            c.StartGame();
        }

        Rlt28StartGame rr = (Rlt28StartGame)rlt;

        this[theClientID].hideBallID = rr.hideBallID;

        // Must come before StartGameNext, which tells HideBallArea which seat opens the round;
        // hideBallID above likewise feeds its slot registration and label.
        this[rr.firstActID].firstAction = true;
        gaming = true;
        currentActionID = rr.firstActID;

        int playerCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (clientMaps[i].gameObject.activeInHierarchy)
                playerCount++;
        }
        playerCountOnStart = playerCount;
        AnalyticsManager.Instance.CustomEvent("28", playerCount.ToString() + "_player_game", "all", _28Data.roomid);
        foreach (ClientMap c in clientMaps)
        {
            // Each visible seat pays an ante worked out from playerCountOnStart, so the count has
            // to be updated first.
            c.StartGameNext();
        }

        HideBallArea.instance.SendHideBall(true);
    }
    #endregion
    #region 用户加入
    public void RltPlayerComeIn(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        Rlt28PlayerComeIn rr = (Rlt28PlayerComeIn)rlt;

        int ba = (theClientID + 2) % 3;
        int nba = (theClientID + 1) % 3;
        // The newcomer takes the seat matching their position relative to this player; an id equal
        // to this player's own or outside 0 to 2 changes nothing.
        if (rr.clientID == ba)
        {
            clientMaps[1].clientID = ba;
            clientMaps[1].serverID = rr.serverID;
            clientMaps[1].coins = rr.coins;
            clientMaps[1].Initialize();
            // Set after Initialize, which makes a shown seat active, so a player who joins does
            // not act in the round under way.
            clientMaps[1].canActive = false;
        }
        else if (rr.clientID == nba)
        {
            clientMaps[2].clientID = nba;
            clientMaps[2].serverID = rr.serverID;
            clientMaps[2].coins = rr.coins;
            clientMaps[2].Initialize();
            clientMaps[2].canActive = false;
        }
        ResetPlayerCount();

        // The countdown starts once two players are present and no round is running.
        if (playerCountOnStart >= 2 && gaming == false)
        {
            CutDownController.instance.CutDown(5.0f);
        }
    }
    #endregion

    #region 用户离开
    public void RltPlayerLeave(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;

        Rlt28PlayerLeave rr = (Rlt28PlayerLeave)rlt;
        int ba = (theClientID + 2) % 3;
        int nba = (theClientID + 1) % 3;
        if (rr.clientID == ba)
        {
            // An empty serverID makes Initialize hide and reset the seat.
            clientMaps[1].serverID = string.Empty;
            clientMaps[1].Initialize();
        }
        else if (rr.clientID == nba)
        {
            clientMaps[2].serverID = string.Empty;
            clientMaps[2].Initialize();
        }

        ResetPlayerCount();
        Debug.Log(playerCountOnStart);
        // Below two players the countdown is cancelled with a negative time, and when only one
        // player is left the action buttons close as well.
        if (playerCountOnStart < 2 && gaming == false)
        {
            CutDownController.instance.CutDown(-1);
        }
        if (playerCountOnStart == 1)
        {
            GlobalUI.instance.CloseButtons();
        }
    }
    #endregion

    /// <summary>
    /// 重新统计在场玩家人数
    /// </summary>
    private void ResetPlayerCount()
    {
        int playerCount = 0;
        for (int i = 0; i < 3; i++)
        {
            if (clientMaps[i].gameObject.activeInHierarchy)
                playerCount++;
        }
        playerCountOnStart = playerCount;
    }

    #region 接收信息
    #region 亮牌结果
    public void RltShowScore(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        Rlt28ShowScore r = (Rlt28ShowScore)rlt;

        // winnerID is the one stored by the last RltResult, so this has to follow it.
        this[winnerID].ShowScore(r.hideBallID);
    }
    #endregion

    #region 蔽牌
    public void RltFold(RltProtocolBase rlt)
    {
        if (!RltDetech(rlt)) return;
        Rlt28Fold rr = (Rlt28Fold)rlt;
        // A fold for a seat id with no mapped seat throws and the exception is ignored.
        try
        {
            this[rr.currentID].ShowFold();
        }
        catch
        {
        }
    }
    #endregion

    #region 添加rlt
    /// <summary>
    /// 添加rlt到队列中
    /// </summary>
    /// <param name="rlt">等待处理的rlt</param>
    /// <returns>在Test场景下返回true</returns>
    private bool RltDetech(RltProtocolBase rlt)
    {
        // Only the Test scene holds the seats; in any other scene the message waits in the queue
        // for ClientInitialize.
        if (SceneManager.GetActiveScene().name == "Test")
            return true;
        else
        {
            this.rlt.Enqueue(rlt);
            return false;
        }
    }
    #endregion
    #endregion

    /// <summary>
    /// 将缓存的Rlt消息执行处理
    /// </summary>
    public void ClientInitialize()
    {
        // Runs the stored entry step first so the seats are mapped before the replay;
        // RltGoRoomStart or RltGoRoomGaming must have run.
        initia.Invoke(rltbase);
        // The queue is copied and cleared before the replay, so a message queued again during it
        // waits for the next call instead of looping.
        RltProtocolBase[] pending = this.rlt.ToArray();
        this.rlt.Clear();
        foreach (RltProtocolBase rlt in pending)
        {
            rlt.handler();
        }
    }
}
