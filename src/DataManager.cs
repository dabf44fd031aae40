using PlayerIOClient;
using UnityEngine;

/// <summary>
/// The state of the session: how the player logged in, the PlayerIO client, the match being
/// played and the cue values the player or the opponent set, and the tables loaded at login.
/// </summary>
public class DataManager
{
    private static DataManager _instance;
    public static DataManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new DataManager();
            }
            return _instance;
        }
    }

    public LoginType LoginState = LoginType.OUT;

    /// <summary>
    /// The channel of the login in progress, as LoginUI.EnterGame numbers them.
    /// </summary>
    public int LoginChannel;

    public Client Client;

    public bool IsOldPlayer;

    public UIPanelType uiPanelType = UIPanelType.UIType_2D;

    public GameType GameType = GameType.Offline8Ball;

    public bool IsMyTurn;

    /// <summary>
    /// Seconds left for the current shot.
    /// </summary>
    public float LeftTime;

    /// <summary>
    /// The server id of the last match's winner.
    /// </summary>
    public string winnerID = string.Empty;

    public bool BackFromBattleAndNotShowAds;

    /// <summary>
    /// The shortest time in seconds between two messages of one kind to the server.
    /// </summary>
    public float SyncTime = 0.2f;

    public float CueForceValue;
    public float CueSlopeValue;
    public Vector3 BallPivotTrans;
    public float BallPivotRadius;

    public MultiplayerMatchAssets MatchAssets = new MultiplayerMatchAssets();

    public VersionConfigure VersionConf = new VersionConfigure();
    public SpecialActivityConfigure SpecialActivityConf = new SpecialActivityConfigure();
    public ActivitySevenConfigure ActivitySevenSign = new ActivitySevenConfigure();
    public LevelGiftConfigure LevelGiftConfigure = new LevelGiftConfigure();

    /// <summary>
    /// The opponent's cue force, as the server relays it.
    /// </summary>
    public void SetForceValueFromServer(float value)
    {
        CueForceValue = value;
    }

    public void SetSlopeValueFromServer(float value)
    {
        CueSlopeValue = value;
    }

    public void SetBallPivotTransFromServer(Vector3 value)
    {
        BallPivotTrans = value;
    }
}
