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

    // The shot timer.
    public bool ShotTimeRunning;
    public float ShotTimeTotal;
    public float ShotCurrentTime;

    public void StartCalculateShotTime(float total)
    {
        ShotTimeTotal = total;
        ShotCurrentTime = 0f;
        ShotTimeRunning = true;
    }

    public void StopCalculateShotTime()
    {
        ShotTimeRunning = false;
    }

    public void SetShotCurrentTime(float current)
    {
        ShotCurrentTime = current;
    }

    /// <summary>The points still on the table in snooker.</summary>
    public int SnookerRemianCounter()
    {
        return 0;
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
