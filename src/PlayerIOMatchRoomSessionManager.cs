/*
 * Joins a shared match room and passes its messages to protocol handlers. JoinMatchRoom calls
 * CreateJoinRoom with roomType + "_MatchRoom" as the room id, so every client asking for the same
 * room type lands in the same room. Messages are queued by the connection callback and decoded in
 * Update. RltBallPos is built by its own constructor, and other types are filled by position from
 * the message values. A drop of this connection triggers no action.
 */
using UnityEngine;
using System.Collections;
using PlayerIOClient;
using System.Collections.Generic;
using System.Reflection;
using Protocol;

public class PlayerIOMatchRoomSessionManager : MonoBehaviour
{
    Queue<Message> msgQueue = new Queue<Message>();
    Message tmpMsg;
    uint tmpI;
    object tmpObj;
    System.Type tmpType;
    PropertyInfo[] tmpPropertys;
    int tmpMsgType;

    public static PlayerIOMatchRoomSessionManager Instance = null;
    void Awake()
    {
        if (Instance != null)
            return;
        Instance = this;
    }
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
                // tmpI++ inside the argument moves to the next message value after each property
                // is set, so property i always receives value i.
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

    public void JoinMatchRoom(string roomType)
    {
        DataManager.Instance.Client.Multiplayer.CreateJoinRoom(roomType + "_MatchRoom", roomType, true, null, null,
            MatchRoomConnectSuccess, RoomConnectError);
    }
    public void SendMsg(ReqProtocolBase req)
    {
        req.SendMsg(connection);
    }
    public void Disconnect()
    {
        if (connection != null)
            connection.Disconnect();
    }
    PlayerIOClient.Connection connection;
    /// <summary>
    /// Any earlier match connection is closed before the new one is stored. Success also unpauses
    /// the game and clears the database manager's shared disconnect guard.
    /// </summary>
    void MatchRoomConnectSuccess(PlayerIOClient.Connection connection)
    {
        Disconnect();
        this.connection = connection;
        NewGameManager.Instance.GamePause = false;
        PlayerIODataBaseServerSessionManager.Instance.handleRoomDisconnectRunning = false;
        this.connection.OnMessage += HandleRoomMessage;
        this.connection.OnDisconnect += HandleRoomDisconnect;
    }
    void RoomConnectError(PlayerIOError error)
    {
        UnityEngine.Debug.Log("Match faild");
    }
    void HandleRoomMessage(object sender, PlayerIOClient.Message m)
    {
        msgQueue.Enqueue(m);
    }

    void HandleRoomDisconnect(object sender, string msg)
    {
    }
}
