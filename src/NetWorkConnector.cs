/*
 * Keeps one TCP connection for GameServerSessionManager and moves text lines over it. Connect must
 * succeed before SendMessage writes anything; before that, or after CloseSocket, sends are
 * dropped. ReceiveMessage loops until the stream ends or fails, while sends may come from other
 * threads and share sendLock with CloseSocket.
 */
using System;
using System.IO;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

/// <summary>
/// The game-server socket of GameServerSessionManager: one message a line, "id|json", both ways.
/// ReceiveMessage runs on the manager's receive thread and hands each line to its Handler.
/// </summary>
public class NetWorkConnector
{
    readonly GameServerSessionManager manager;
    readonly object sendLock = new object();
    TcpClient client;
    StreamReader reader;
    StreamWriter writer;
    volatile bool receiving;

    public NetWorkConnector(GameServerSessionManager manager)
    {
        this.manager = manager;
    }

    /// <summary>
    /// Connects to the manager's ip and port, closing any earlier socket first.
    /// </summary>
    public void Connect()
    {
        CloseSocket();
        try
        {
            client = new TcpClient();
            // Waits at most 3000 ms; a timeout is thrown so it takes the same path as a refused
            // connection, closing the socket and marking the manager DISCONNECTED.
            if (!client.ConnectAsync(manager.ip, manager.port).Wait(3000))
            {
                throw new SocketException((int)SocketError.TimedOut);
            }
            NetworkStream stream = client.GetStream();
            reader = new StreamReader(stream, Encoding.UTF8);
            // UTF8Encoding(false) writes no byte order mark, so the server's first line starts
            // with the id.
            writer = new StreamWriter(stream, new UTF8Encoding(false));
            writer.AutoFlush = true;
            receiving = true;
            manager.State = ConnectState.CONNECTED;
        }
        catch (Exception e)
        {
            Debug.Log("Connect to " + manager.ip + ":" + manager.port + " failed: " + e.Message);
            CloseSocket();
            manager.State = ConnectState.DISCONNECTED;
        }
    }

    public bool Connected()
    {
        // Copied once so a CloseSocket on another thread cannot null the field between the check
        // and the use.
        TcpClient c = client;
        return c != null && c.Connected;
    }

    /// <summary>
    /// Reads lines until the socket closes or receiving is stopped.
    /// </summary>
    public void ReceiveMessage()
    {
        while (receiving)
        {
            string line;
            try
            {
                StreamReader r = reader;
                line = r == null ? null : r.ReadLine();
            }
            catch (Exception)
            {
                // A failed read counts as the end of the stream, as does a reader nulled by
                // CloseSocket.
                line = null;
            }
            if (line == null)
            {
                receiving = false;
                break;
            }
            manager.Handler(line);
        }
    }

    public void StopReceiveMessage()
    {
        receiving = false;
    }

    public void SendMessage(int protocalID, object obj)
    {
        lock (sendLock)
        {
            if (writer == null)
            {
                return;
            }
            try
            {
                // For example, id 12 and an object whose only field is a=1 go out as 12|{"a":1}
                // and a newline, flushed at once by AutoFlush.
                writer.WriteLine(protocalID + "|" + JsonUtility.ToJson(obj));
            }
            catch (Exception e)
            {
                Debug.Log("Send failed: " + e.Message);
            }
        }
    }

    public void CloseSocket()
    {
        lock (sendLock)
        {
            if (client != null)
            {
                client.Close();
            }
            client = null;
            reader = null;
            writer = null;
        }
    }
}
