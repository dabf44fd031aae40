/*
 * Manages the connection to a single game room: finding or creating one for a room type,
 * remembering it in PlayerPrefs, rejoining after a drop, and decoding its messages into protocol
 * handlers. MatchSingleEnemy and MatchAgain list rooms of the stored type. SingleRoomListCheck
 * then either creates a room or joins the listed room closest in level, and successful joins land
 * in SingleRoomConnectSuccess. Room type and id are saved under keys prefixed with the player's
 * serverID so ReConnect can rejoin later. Drops share PlayerIODataBaseServerSessionManager's
 * handleRoomDisconnectRunning guard, so one recovery flow runs across both managers.
 */
using UnityEngine;
using System.Collections;
using PlayerIOClient;
using System.Collections.Generic;
using System.Reflection;
using Protocol;
public class PlayerIORoomSessionManager : MonoBehaviour
{
    Queue<Message> msgQueue = new Queue<Message>();
    Message tmpMsg;
    uint tmpI;
    object tmpObj;
    System.Type tmpType;
    PropertyInfo[] tmpPropertys;
    /// <summary>
    /// Room type of the current or last match request; set by MatchSingleEnemy, CreateRoom and
    /// JoinRoom, and reused by MatchAgain and SingleRoomListCheck.
    /// </summary>
    string tmpRoomType;
    int tmpMsgType;

    public static PlayerIORoomSessionManager Instance = null;
    void Awake()
    {
        if (Instance != null)
            return;
        Instance = this;
    }
    /// <summary>
    /// Each frame decodes all queued messages. RltBallPos uses its own constructor; any other type
    /// from MsgType.map gets its public properties set in order from the message values. Each
    /// result's handler then runs.
    /// </summary>
    void Update()
    {
        while (msgQueue.Count > 0)
        {
            tmpMsg = msgQueue.Dequeue();
            tmpMsgType = int.Parse(tmpMsg.Type);
            if (tmpMsgType == MsgType.RltBallPos)
            {
                tmpObj = new RltBallPos(tmpMsg);
                (tmpObj as RltProtocolBase).handler();
            }
            else
            {
                tmpType = MsgType.map[int.Parse(tmpMsg.Type)];
                tmpObj = System.Activator.CreateInstance(tmpType);
                tmpI = 0;

                tmpPropertys = tmpType.GetProperties();
                while (tmpI < tmpPropertys.Length)
                {
                    tmpType.InvokeMember(
                        tmpPropertys[tmpI].Name,
                        BindingFlags.SetProperty,
                        null,
                        tmpObj,
                        new object[] { tmpMsg[tmpI++] }
                    );
                }
                (tmpObj as RltProtocolBase).handler();
            }
        }
    }
    void OnDestroy()
    {
        if (connection != null)
            connection.Disconnect();
    }
    public void Disconnect()
    {
        if (connection != null)
            connection.Disconnect();
    }
    /// <summary>
    /// Repeats the last search using tmpRoomType, so one of the methods that set it must have run
    /// first; its criteria and error handling match MatchSingleEnemy.
    /// </summary>
    public void MatchAgain()
    {
        var roomData = new Dictionary<string, string>();
        roomData["count"] = "1";
        if (tmpRoomType == "ESingle0" || tmpRoomType == "SSingle0")
        {
            roomData["fee"] = MathHelper.Instance.log10(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins).ToString();
            DataManager.Instance.Client.Multiplayer.ListRooms(tmpRoomType, roomData, 0, 0, SingleRoomListCheck, delegate (PlayerIOError value)
            {
                UnityEngine.Debug.Log("ListRoomsError:" + value.ErrorCode);
            });
        }
        else
        {
            DataManager.Instance.Client.Multiplayer.ListRooms(tmpRoomType, roomData, 0, 0, SingleRoomListCheck, delegate (PlayerIOError value)
            {
                UnityEngine.Debug.Log("ListRoomsError:" + value.ErrorCode);
                if (value.ErrorCode == ErrorCode.NetworkIssue)
                {
                    RltSingleRoomMatchResult tmpObj = new RltSingleRoomMatchResult();
                    tmpObj.EntryFee = 0;
                    tmpObj.Rlt = "Faild";
                    tmpObj.handler();
                }
            });
        }
    }
    /// <summary>
    /// Lists rooms of the given type with search criteria count "1"; for "ESingle0" and "SSingle0"
    /// the criteria also include fee, the MathHelper log10 of the player's coins. Results go to
    /// SingleRoomListCheck. For other room types a network error is reported as a failed
    /// RltSingleRoomMatchResult with fee 0 through its handler, while the two fee-based types only
    /// log the error.
    /// </summary>
    public void MatchSingleEnemy(string RoomType)
    {
        tmpRoomType = RoomType;
        var roomData = new Dictionary<string, string>();
        roomData["count"] = "1";
        if (tmpRoomType == "ESingle0" || tmpRoomType == "SSingle0")
        {
            roomData["fee"] = MathHelper.Instance.log10(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins).ToString();
            DataManager.Instance.Client.Multiplayer.ListRooms(tmpRoomType, roomData, 0, 0, SingleRoomListCheck, delegate (PlayerIOError value)
            {
                UnityEngine.Debug.Log("ListRoomsError:" + value.ErrorCode);
            });
        }
        else
        {
            DataManager.Instance.Client.Multiplayer.ListRooms(tmpRoomType, roomData, 0, 0, SingleRoomListCheck, delegate (PlayerIOError value)
            {
                UnityEngine.Debug.Log("ListRoomsError:" + value.ErrorCode);
                if(value.ErrorCode == ErrorCode.NetworkIssue)
                {
                    RltSingleRoomMatchResult tmpObj = new RltSingleRoomMatchResult();
                    tmpObj.EntryFee = 0;
                    tmpObj.Rlt = "Faild";
                    tmpObj.handler();
                }
            });
        }
    }
    /// <summary>
    /// In tutorial mode nothing is sent.
    /// </summary>
    public void SendMsg(ReqProtocolBase req)
    {
        if(DataManager.Instance.GameType != GameType.TutorialMode)
            req.SendMsg(connection);
    }
    /// <summary>
    /// If the room connection is still live, it returns, after first unpausing and clearing the
    /// shared guard unless playing against AI. Otherwise, for online game types, it restores
    /// GameType from the first letter of the saved room type ('E' 8-ball, 'S' snooker, 'N' side
    /// pocket; any other letter keeps the current type). It then rejoins the saved room id.
    /// </summary>
    public void ReConnect()
    {
        if (connection != null && connection.Connected)
        {
            if(!NewGameManager.Instance.PlayWithAI)
            {
                NewGameManager.Instance.GamePause = false;
                NewGameManager.Instance.IsDisconnect = false;
                PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning = false;
            }
            return;
        }
        if(DataManager.Instance.GameType != GameType.Offline8Ball &&
            DataManager.Instance.GameType !=GameType.OfflineSnooker &&
            DataManager.Instance.GameType != GameType.OffLineSidePocket &&
            DataManager.Instance.GameType != GameType.TutorialMode)
        {
            if (PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType")[0] == 'E')
                DataManager.Instance.GameType = GameType.SingleOnline8Ball;
            else if (PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType")[0] == 'S')
                DataManager.Instance.GameType = GameType.SingleOnlineSnooker;
            else if (PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType")[0] == 'N')
                DataManager.Instance.GameType = GameType.SingleOnLineSidePocket;
        }
        DataManager.Instance.Client.Multiplayer.JoinRoom(
            PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId"),
            null,
            SingleRoomConnectSuccess,
            RoomConnectError);
    }
    /// <summary>
    /// With no rooms it creates a visible room carrying count, score, level and, for fee-based
    /// types, fee. Otherwise it joins the room whose "level" is nearest the player's. Rooms without
    /// level are skipped, ties keep the earlier room, and if none has a level, index 0 is joined.
    /// For player level 5 and rooms at 8, 3 and 4, the distances are 3, 2 and 1, so index 2 is
    /// joined.
    /// </summary>
    void SingleRoomListCheck(RoomInfo[] rooms)
    {
        if (rooms.Length == 0)
        {
            var roomData = new Dictionary<string, string>();
            roomData["count"] = "1";
            roomData["score"] = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Score.ToString();
            roomData["level"] = PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
            if (tmpRoomType == "ESingle0" || tmpRoomType == "SSingle0")
            {
                roomData["fee"] = MathHelper.Instance.log10(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins).ToString();
            }
            DataManager.Instance.Client.Multiplayer.CreateRoom(null, tmpRoomType, true, roomData,
                (string roomID) =>
                {
                    DataManager.Instance.Client.Multiplayer.JoinRoom(roomID, null,
                    SingleRoomConnectSuccess,
                    RoomConnectError);
                    // Type and id are saved as soon as the join is requested, without waiting for
                    // its result.
                    PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType", tmpRoomType);
                    PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", roomID);
                }, RoomConnectError);
        }
        else
        {

            int num = 0;
            // Starting at 10000 means any room whose level distance is below that replaces the
            // default index 0.
            int sublevel = 10000;
            for (int i = 0; i < rooms.Length; ++i)
            {
                if(rooms[i].RoomData.ContainsKey("level"))
                {
                    int tmpsublevel = Mathf.Abs(int.Parse(rooms[i].RoomData["level"]) - PlayerDataManager.Instance.currRoledata.userbase.Level);
                    if (tmpsublevel < sublevel)
                    {
                        sublevel = tmpsublevel;
                        num = i;
                    }
                }
            }

            PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType", tmpRoomType);
            PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", rooms[num].Id);
            DataManager.Instance.Client.Multiplayer.JoinRoom(rooms[num].Id, null,
                   SingleRoomConnectSuccess,
                   RoomConnectError);
        }
    }
    PlayerIOClient.Connection connection;
    /// <summary>
    /// Closes any earlier room connection before adopting the new one. It then unpauses, clears the
    /// disconnected state and the shared guard, and subscribes to messages and drops.
    /// </summary>
    void SingleRoomConnectSuccess(PlayerIOClient.Connection connection)
    {
        if (this.connection != null)
            this.connection.Disconnect();
        this.connection = connection;
        NewGameManager.Instance.GamePause = false;
        NewGameManager.Instance.IsDisconnect = false;
        PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning = false;
        this.connection.OnMessage += HandleRoomMessage;
        this.connection.OnDisconnect += HandleRoomDisconnect;
    }

    /// <summary>
    /// When a started, paused game against a human fails to rejoin, it marks the game disconnected
    /// and queues a warning. Confirm retries ReConnect. Close abandons the game: it clears the
    /// saved RoomId and GameStarted, then disconnects the database session through its intended
    /// path. In every other case it just clears the flags and the saved RoomId.
    /// </summary>
    void RoomConnectError(PlayerIOError error)
    {
        if (NewGameManager.Instance.GameStarted &&
            NewGameManager.Instance.GamePause &&
            !NewGameManager.Instance.PlayWithAI)
        {
            NewGameManager.Instance.IsDisconnect = true;
            WarnningStruct warningStruct = new WarnningStruct(string.Empty, JsonManager.Instance.languageConfigure[679], () =>
            {
                UIManager.Instance.Hide("WarnningUI");
                ReConnect();
            }, () =>
            {
                NewGameManager.Instance.GamePause = false;
                PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", string.Empty);
                NewGameManager.Instance.GameStarted = false;
                // Cleared before Disconnect so the database manager's HandleRoomDisconnect is not
                // stopped by the guard.
                PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning = false;
                PlayerIODataBaseServerSessionManager.Instance.Disconnect();
            });

            WarnningUI.AddWarnning(warningStruct);
        }
        else
        {
            NewGameManager.Instance.IsDisconnect = false;
            NewGameManager.Instance.GamePause = false;
            PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", string.Empty);
        }
    }
    void HandleRoomMessage(object sender, PlayerIOClient.Message m)
    {
        msgQueue.Enqueue(m);
    }

    /// <summary>
    /// Returns at once if any recovery is already running. During an unfinished game against a
    /// human, it pauses, marks the game disconnected and calls ReConnect. The guard stays set until
    /// a join succeeds or the player gives up; in all other cases it is released immediately.
    /// </summary>
    void HandleRoomDisconnect(object sender, string msg)
    {
        if (PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning)
            return;
        PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning = true;

        if (NewGameManager.Instance.GameStarted &&
            !NewGameManager.Instance.GameOver &&
            !NewGameManager.Instance.PlayWithAI)
        {
            NewGameManager.Instance.IsDisconnect = true;
            NewGameManager.Instance.GamePause = true;
            ReConnect();
        }
        else
        {
            NewGameManager.Instance.IsDisconnect = false;
            PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning = false;
        }
    }

    /// <summary>
    /// Creates a room that is not visible in listings, with no room data, joins it and saves its
    /// type and id. success gets the room id right after the join is requested, before the join
    /// result is known. A failure in either creating or joining calls error and clears the saved
    /// RoomId.
    /// </summary>
    public void CreateRoom(string RoomType, System.Action<string> success = null, System.Action error = null)
    {
        tmpRoomType = RoomType;
        DataManager.Instance.Client.Multiplayer.CreateRoom(null, tmpRoomType, false, null,
                (string roomID) =>
                {
                    DataManager.Instance.Client.Multiplayer.JoinRoom(roomID, null,
                        SingleRoomConnectSuccess, delegate (PlayerIOError value)
                        {
                            UnityEngine.Debug.Log("Match faild");
                            if (error != null)
                                error();
                            PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", string.Empty);
                        });
                    PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType", tmpRoomType);
                    PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", roomID);
                    if (success != null)
                        success(roomID);
                }, delegate (PlayerIOError value)
                {
                    UnityEngine.Debug.Log("Match faild");
                    if (error != null)
                        error();
                    PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", string.Empty);
                });
    }
    /// <summary>
    /// Type and id are saved before joining so ReConnect can use them; a failed join clears only
    /// the saved RoomId.
    /// </summary>
    public void JoinRoom(string RoomType, string RoomId)
    {
        tmpRoomType = RoomType;
        PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType", tmpRoomType);
        PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", RoomId);
        DataManager.Instance.Client.Multiplayer.JoinRoom(RoomId, null,
                SingleRoomConnectSuccess, delegate (PlayerIOError value)
                {
                    UnityEngine.Debug.Log("Match faild");
                    PlayerPrefs.SetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomId", string.Empty);
                });
    }
}
