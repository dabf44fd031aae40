using System.Collections.Generic;
using System.Reflection;
using PlayerIOClient;
using Protocol;
using UnityEngine;

/// <summary>
/// The 28 game's room session. It lives on a root of GameStart and stays across scene loads, so
/// the connection made from the lobby carries on in the 28 scene. Each join opens a room of the
/// chosen hall, whose other seats the server fills.
/// </summary>
public class PlayerIOBlackJackRoomSessionManager : MonoBehaviour
{
    /// <summary>
    /// The room type of the 28 game on the server.
    /// </summary>
    const string RoomType = "TwentyEight";

    public static PlayerIOBlackJackRoomSessionManager Instance = null;

    Queue<Message> msgQueue = new Queue<Message>();
    Message tmpMsg;
    uint tmpI;
    object tmpObj;
    System.Type tmpType;
    PropertyInfo[] tmpPropertys;
    Connection connection;

    void Awake()
    {
        // The copy that GameStart builds again on each return to the lobby leaves the first one.
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Entry i of a message goes to property i of the Rlt class its type names.
    /// </summary>
    void Update()
    {
        while (msgQueue.Count > 0)
        {
            tmpMsg = msgQueue.Dequeue();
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

    void OnDestroy()
    {
        if (Instance == this && connection != null)
            connection.Disconnect();
    }

    /// <summary>
    /// Sits down in a room of the hall: 100 for the first table, 1000 for the second.
    /// </summary>
    public void JoinRoom(int hall)
    {
        Dictionary<string, string> roomData = new Dictionary<string, string>();
        roomData["hall"] = hall.ToString();
        Dictionary<string, string> joinData = new Dictionary<string, string>();
        joinData["serverID"] = PlayerDataManager.Instance.currRoledata.serverID;
        DataManager.Instance.Client.Multiplayer.CreateJoinRoom(null, RoomType, false, roomData, joinData,
            RoomConnectSuccess, RoomConnectError);
    }

    public void SendMsg(ReqProtocolBase req)
    {
        if (connection != null)
            req.SendMsg(connection);
    }

    public void Disconnect()
    {
        if (connection != null)
            connection.Disconnect();
    }

    void RoomConnectSuccess(Connection connection)
    {
        if (this.connection != null)
            this.connection.Disconnect();
        this.connection = connection;
        msgQueue.Clear();
        this.connection.OnMessage += HandleRoomMessage;
    }

    /// <summary>
    /// A room that cannot be reached is a failed join.
    /// </summary>
    void RoomConnectError(PlayerIOError error)
    {
        Debug.Log("28 room error: " + error.ErrorCode);
        new Rlt28JoinRoomFaild().handler();
    }

    void HandleRoomMessage(object sender, Message m)
    {
        // A message of a room already left is dropped.
        if (sender == connection)
            msgQueue.Enqueue(m);
    }
}
