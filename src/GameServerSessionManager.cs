/*
 * Owns the game-server connection as a scene singleton: Awake sets Instance, initialises MsgType,
 * connects and starts a thread on the connector's ReceiveMessage. Handler turns "id|json" text
 * into RltProtocolBase objects and queues them under queueLock. Update dequeues and runs them on
 * the main thread, and closes the socket once a CONNECTED link drops. CloseSocket stops receiving,
 * closes the socket, and marks both the login state and State as disconnected.
 */
using UnityEngine;
using System.Collections;
using System.Threading;
using System.Collections.Generic;

public class GameServerSessionManager : MonoBehaviour {

    public static GameServerSessionManager Instance;
    [System.NonSerialized]
    public ConnectState State;
    public string ip = "127.0.0.1";

    public int port = 1234;

    /// <summary>
    /// Shared between Handler and Update; touch it only inside lock(queueLock).
    /// </summary>
    public Queue<RltProtocolBase> ProtocolQueue;

    private NetWorkConnector connector;
    private Thread thread;
    private readonly object queueLock = new object();

    void Awake()
    {
        Instance = this;
        // MsgType.map must be filled before Handler can resolve any protocol id to a type.
        MsgType.Init();
        ProtocolQueue = new Queue<RltProtocolBase>();
        connector = new NetWorkConnector(this);   
        connector.Connect();
        thread = new Thread(connector.ReceiveMessage);
        thread.Start();  
    }

    // Update is called once per frame
    void Update () {
        if (State == ConnectState.CONNECTED) 
        {
            if(!connector.Connected())
            {
                CloseSocket();
            }
        }
        // At most one protocol runs per frame, so three queued messages take three frames;
        // handler() runs after the lock is released, so a slow handler never holds queueLock.
        RltProtocolBase protocol = null;
        lock (queueLock)
        {
            if (ProtocolQueue.Count > 0) 
            {
                protocol = ProtocolQueue.Dequeue();
            }
        }
        if (protocol != null)
        {
            protocol.handler();
        }
	}
        
    public void SendMessage(int protocalID,object obj)
    {
        connector.SendMessage(protocalID, obj);
    }

    public void Connect()
    {
        connector.Connect();
    }

    public void CloseSocket()
    {
        connector.StopReceiveMessage();
        connector.CloseSocket();
        DataManager.Instance.LoginState = LoginType.OUT;
        State = ConnectState.DISCONNECT;
    }

    public void Handler(string data)
    {
        // Expects exactly one '|': "5|{...}" gives id 5 and the JSON body. A body containing '|'
        // splits into more parts and is dropped, as are unknown ids and JSON that fails to parse
        // or to cast.
        string[] array = data.Split('|');

        if (array.Length != 2) {
            return;
        }
        int id;
        if (!int.TryParse(array[0], out id) || !MsgType.map.ContainsKey(id)) {
            return;
        }
        RltProtocolBase rlt;
        try
        {
            rlt = JsonUtility.FromJson(array[1], MsgType.map[id]) as RltProtocolBase;
        }
        catch (System.ArgumentException)
        {
            return;
        }
        if (rlt == null) {
            return;
        }
        lock (queueLock)
        {
            ProtocolQueue.Enqueue(rlt);
        }
    }

    void OnDestroy()
    {
        //连接服务器数据发送链接关闭
        if (State == ConnectState.CONNECTED) 
        {
            CloseSocket();
        }
    }

}

public class STv3 {

    public float x;
    public float y;
    public float z;

    public STv3(Vector3 v3)
    {
        x = v3.x;
        y = v3.y;
        z = v3.z;
    }

    public STv3(float x,float y,float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }
}
