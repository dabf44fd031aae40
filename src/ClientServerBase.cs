using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

/// <summary>
/// The server's part in a game against the AI, played on the client: the players, whose turn it
/// is, the balls potted in the running shot, and the result messages, which reach the client's
/// own handlers as the game server's would (a moment later, in order).
/// </summary>
public abstract class ClientServerBase
{
    /// <summary>The computer opponent's server id starts with this.</summary>
    public const string AIServerID = "AI";

    /// <summary>Seconds a shooter has for a shot.</summary>
    public const float ShotTime = 30f;

    /// <summary>The single room the match was entered from (the digits of its room type).</summary>
    public int RoomID;

    /// <summary>True when no game is running (none started yet, or the last one ended).</summary>
    public bool Finished = true;

    protected string currentID = string.Empty;
    protected bool firstShot;
    protected long randNow;
    protected readonly List<int> pottedBalls = new List<int>();
    protected readonly List<int> pottedHoles = new List<int>();
    readonly Dictionary<string, int> timeOuts = new Dictionary<string, int>();
    float deliverClock;

    protected string MyID
    {
        get { return PlayerDataManager.Instance.currRoledata.serverID; }
    }

    protected string AIID
    {
        get { return PlayerDataManager.Instance.netWorkRoledata.serverID; }
    }

    protected string Other(string id)
    {
        return id == MyID ? AIID : MyID;
    }

    protected TableController Table
    {
        get { return NewGameManager.Instance.m_kTableController; }
    }

    /// <summary>The computer as the opponent, with the local player's cue.</summary>
    public static RoleData NewAIRole()
    {
        RoleData ai = new RoleData();
        ai.serverID = AIServerID;
        ai.userbase.NickName = "AI";
        ai.userbase.UsingCue = PlayerDataManager.Instance.currRoledata.userbase.UsingCue;
        return ai;
    }

    /// <summary>Whether the opponent is the computer.</summary>
    public bool IsAI()
    {
        string id = PlayerDataManager.Instance.netWorkRoledata.serverID;
        return id != null && id.StartsWith(AIServerID);
    }

    /// <summary>A new game on a fresh table; the local player breaks.</summary>
    public virtual void NewGame()
    {
        Finished = false;
        currentID = MyID;
        firstShot = true;
        randNow = 0;
        pottedBalls.Clear();
        pottedHoles.Clear();
        timeOuts.Clear();
    }

    /// <summary>
    /// start: the client is ready, the first turn begins. Otherwise the shooter's time ran out:
    /// a foul, the turn passes; the third time out loses the game.
    /// </summary>
    public void PlayTimeOut(bool start)
    {
        if (Finished) return;
        if (start)
        {
            // The game server hears of a match against the computer (offline games keep it local).
            PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqPlayWithAIStart(RoomID, DataManager.Instance.GameType));
            SendTurn(true);
            return;
        }
        int count;
        timeOuts.TryGetValue(currentID, out count);
        timeOuts[currentID] = ++count;
        if (count >= 3)
        {
            GameOver(Other(currentID));
            return;
        }
        currentID = Other(currentID);
        pottedBalls.Clear();
        pottedHoles.Clear();
        TimedOut();
    }

    /// <summary>The turn after a time out (a foul).</summary>
    protected abstract void TimedOut();

    /// <summary>Tells the client whose turn it is now.</summary>
    protected abstract void SendTurn(bool obeyRules);

    /// <summary>A ball dropped during the running shot.</summary>
    public void SyncInHoleHandler(int holeID, int ballID)
    {
        if (Finished) return;
        pottedBalls.Add(ballID);
        pottedHoles.Add(holeID);
    }

    /// <summary>
    /// The shot is over: the balls' places, then the first ball hit, the cushions hit after it and
    /// the shooter's random draw.
    /// </summary>
    public void SyncBallPosHandler(bool aiShot, object[] para)
    {
        if (Finished) return;
        int n = para.Length;
        int firstHit = Convert.ToInt32(para[n - 3]);
        int walls = Convert.ToInt32(para[n - 2]);
        randNow = Convert.ToInt64(para[n - 1]);
        ShotOver(firstHit, walls);
        firstShot = false;
        pottedBalls.Clear();
        pottedHoles.Clear();
    }

    /// <summary>Applies the rules to the shot just over and sends what follows.</summary>
    protected abstract void ShotOver(int firstHit, int walls);

    protected void GameOver(string winnerID)
    {
        Finished = true;
        // The game server records the result (offline games keep it local).
        PlayerIODataBaseServerSessionManager.Instance.MyRoom.PlayWithAIResult(winnerID);
        Deliver("RltSingleGameResult", "WinnerID", winnerID);
    }

    protected bool Potted(int ballID)
    {
        return pottedBalls.Contains(ballID);
    }

    /// <summary>Sends a result message to the client's handler: its class name, then property names and values.</summary>
    protected void Deliver(string rltName, params object[] nameValues)
    {
        TableController table = Table;
        if (table == null) return;
        deliverClock = Mathf.Max(deliverClock, Time.time) + 0.05f;
        table.StartCoroutine(DeliverLater(deliverClock - Time.time + 0.3f, rltName, nameValues));
    }

    static IEnumerator DeliverLater(float delay, string rltName, object[] nameValues)
    {
        yield return new WaitForSeconds(delay);
        Type type = Type.GetType("Protocol." + rltName);
        if (type == null)
        {
            Debug.LogError("No handler for " + rltName);
            yield break;
        }
        object msg = Activator.CreateInstance(type);
        for (int i = 0; i + 1 < nameValues.Length; i += 2)
        {
            PropertyInfo property = type.GetProperty((string)nameValues[i]);
            if (property != null)
            {
                property.SetValue(msg, Convert.ChangeType(nameValues[i + 1], property.PropertyType));
                continue;
            }
            FieldInfo field = type.GetField((string)nameValues[i]);
            if (field != null) field.SetValue(msg, Convert.ChangeType(nameValues[i + 1], field.FieldType));
        }
        ((RltProtocolBase)msg).handler();
    }
}
