using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The match's state that the screens and the messages read and write: whose shot it is, what
/// the last shot did, the shot timer and the snooker scores. It lives across scenes (the lobby
/// reads its connection flags and sets the room picked), made on first use; the match scene's
/// table registers itself as m_kTableController while it lives.
/// </summary>
public class NewGameManager : MonoBehaviour
{
    static NewGameManager instance;

    /// <summary>The live instance, or null (made by no one: for callers on their way out).</summary>
    public static NewGameManager Current
    {
        get { return instance; }
    }

    public static NewGameManager Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject go = new GameObject("NewGameManager");
                DontDestroyOnLoad(go);
                go.AddComponent<NewGameManager>();
            }
            return instance;
        }
    }

    /// <summary>The match scene's table, null outside a match.</summary>
    public TableController m_kTableController;

    // Connection and game flags.
    public bool PlayWithAI;
    public bool IsDisconnect;
    public bool ReconnectIn;
    public bool GamePause;
    public bool GameStarted;
    public bool GameOver;
    public bool WaitPlayer;

    /// <summary>The row of the single room table picked in the lobby.</summary>
    public int SingleRoomIndex;

    /// <summary>Uses of a cue before it needs repair.</summary>
    public int MaxUsetimes = 100;

    // The turn.
    public bool CanControlCue;
    public bool Shoted;
    public bool IsDragWhiteBall;
    public bool canDragWhiteBallInSnooker;
    public bool IsFirstShot;
    public bool IsObeyRules = true;
    public bool IsShowTipInfo;
    public bool IsGetCurrentPlayerAndTime;

    /// <summary>8 ball: 1 small balls, -1 big balls, 0 open table; 9 ball and snooker: the ball to hit.</summary>
    public int TargetBall;
    public int ComboCount;
    public int OverTimeNum;

    // What the last shot did.
    public int FirstHitBallID = -1;
    public int HitWallsCount;
    public bool AllIsSleeping = true;
    public bool NetWorkAllIsSleeping = true;
    public float LastMySleepTime = -1f;
    public float LastGotSyncShotCurrTime;

    /// <summary>The largest cue slope the player may set, in degrees.</summary>
    public float SlopeAddition = 30f;

    // Snooker.
    public int score1;
    public int score2;
    public int remain;

    // The shot timer: the shooter's time left is DataManager.LeftTime.
    public bool ShotTimeRunning;
    public float ShotTimeTotal;

    /// <summary>Counts the turn messages, so the table sees each new turn once.</summary>
    public int TurnCount;

    /// <summary>Resets the match's state for a new game on a fresh table.</summary>
    public void NewMatch(bool playWithAI)
    {
        PlayWithAI = playWithAI;
        GamePause = false;
        GameStarted = false;
        GameOver = false;
        WaitPlayer = false;
        CanControlCue = false;
        Shoted = false;
        IsDragWhiteBall = false;
        canDragWhiteBallInSnooker = false;
        IsFirstShot = true;
        IsObeyRules = true;
        IsShowTipInfo = false;
        IsGetCurrentPlayerAndTime = false;
        TargetBall = 0;
        ComboCount = 0;
        OverTimeNum = 0;
        FirstHitBallID = -1;
        HitWallsCount = 0;
        AllIsSleeping = true;
        NetWorkAllIsSleeping = true;
        LastMySleepTime = -1f;
        score1 = 0;
        score2 = 0;
        remain = SnookerRemianCounter();
        ShotTimeRunning = false;
        // Until the game's result comes, the winner is the opponent: the one who leaves or gives up loses.
        DataManager.Instance.winnerID = PlayerDataManager.Instance.netWorkRoledata.serverID;
    }

    /// <summary>A turn begins: the shooter has total seconds.</summary>
    public void StartCalculateShotTime(float total)
    {
        ShotTimeTotal = total;
        DataManager.Instance.LeftTime = total;
        ShotTimeRunning = true;
        TurnCount++;
    }

    public void StopCalculateShotTime()
    {
        ShotTimeRunning = false;
    }

    /// <summary>The other player's time left, as their client reports it.</summary>
    public void SetShotCurrentTime(float current)
    {
        DataManager.Instance.LeftTime = current;
    }

    /// <summary>
    /// Snooker: the points still on the table: 8 for each red (the red and a black after it),
    /// then the colours from the one to hit on.
    /// </summary>
    public int SnookerRemianCounter()
    {
        if (m_kTableController == null || !m_kTableController.IsSnooker) return 0;
        int reds = 0;
        int colours = 0;
        for (int i = 1; i < m_kTableController.AllBallsList.Count; i++)
        {
            PoolBall ball = m_kTableController.AllBallsList[i];
            if (ball.ballIsOut) continue;
            if (ball.ID <= 15) reds++;
            else colours += ball.ID - 14;
        }
        if (reds > 0) return reds * 8 + 27;
        return colours;
    }

    void Update()
    {
        if (!ShotTimeRunning || !GameStarted || GameOver || GamePause || !AllIsSleeping) return;
        if (m_kTableController == null || m_kTableController.ShotRunning) return;
        if (Shoted && !m_kTableController.WaitingForHole) return;
        DataManager.Instance.LeftTime -= Time.deltaTime;
        if (DataManager.Instance.IsMyTurn && !PlayWithAI)
        {
            // The other player's client shows the shooter's time left (sent once a second at most).
            m_kTableController.Send(new Protocol.SyncShotCurrTime(Mathf.Max(0f, DataManager.Instance.LeftTime)));
        }
        if (DataManager.Instance.LeftTime > 0f) return;
        DataManager.Instance.LeftTime = 0f;
        ShotTimeRunning = false;
        // The shooter's own client gives the turn away when the time is up.
        if (DataManager.Instance.IsMyTurn)
        {
            OverTimeNum++;
            CanControlCue = false;
            m_kTableController.Send(new Protocol.ReqChangeTurn());
        }
    }

    void Awake()
    {
        instance = this;
    }

    void OnDestroy()
    {
        if (instance == this) instance = null;
    }
}
