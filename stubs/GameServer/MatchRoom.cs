// Stand-in for the game server's single-match rooms (room types ESingleN for 8 ball, SSingleN for
// snooker, NSingleN for side pocket): it pairs the two players who join, relays each player's
// Sync messages to the other, answers the room requests, and runs the turns of 8 ball from what
// the shooter's client reports (snooker and side pocket rooms only pair and relay). A player left alone for a while is given the computer as the
// opponent (an "AI" id) and let go, so the client plays the AI on its own.
using System;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

namespace GameServer
{
    public class MatchRoom : RoomHandler
    {
        // The message ids the client uses (its MsgType).
        const int ReqEnemyUserID = 1, ReqChangeTurn = 8, SyncAllIsSleeping = 9, ReqWonGame = 18, ReqExitGame = 19,
            SyncBallPos = 20, SyncInHole = 21, SyncShotCurrTime = 22, ReqStartGame = 23, ReqGiveShot = 35,
            ReqSelectHole = 41, ReqChat = 47, ReqReMatch = 49, ReqReConnectData = 27, ReqPlayWithAIStart = 26,
            ReqReconnectPlayWithAI = 46;

        const int RltEnemyUserID = 10002, RltCurrentPlayerAndTime = 10009, RltBallPos = 10016,
            RltSingleGameResult = 10017, RltShotCurrTime = 10018, RltTargetBall = 10020,
            RltSelectHole = 10039, RltChat = 10048, RltReMatchingState = 10052;

        /// <summary>Seconds of game time a lone player waits before the computer takes the other seat.</summary>
        public const float WaitForOpponent = 10f;

        const float ShotTime = 30f;

        readonly HashSet<string> ready = new HashSet<string>();
        readonly List<int> potted = new List<int>();
        readonly List<int> pottedHoles = new List<int>();
        readonly HashSet<int> down = new HashSet<int>();
        readonly Dictionary<string, int> timeOuts = new Dictionary<string, int>();
        static int nextAI;
        string current = string.Empty;
        string smallOwner = string.Empty;
        bool firstShot = true;
        bool finished;
        int calledHole = -1;
        long rand;

        public override void UserJoined(Player player)
        {
            if (Players.Count == 1)
            {
                Player alone = player;
                After(WaitForOpponent, delegate
                {
                    if (Players.Count != 1 || Players[0] != alone) return;
                    // No one came: the computer is the opponent, and the room lets the player go.
                    RoomData["count"] = "2";
                    alone.Send(RltEnemyUserID.ToString(), "AI" + (++nextAI));
                    alone.Disconnect();
                });
                return;
            }
            if (Players.Count == 2)
            {
                RoomData["count"] = "2";
                Players[0].Send(RltEnemyUserID.ToString(), Players[1].ConnectUserId);
                Players[1].Send(RltEnemyUserID.ToString(), Players[0].ConnectUserId);
            }
        }

        public override void UserLeft(Player player)
        {
            if (!finished && current.Length > 0 && Players.Count == 1)
            {
                // Leaving a running game loses it.
                End(Players[0].ConnectUserId);
            }
        }

        Player OtherOf(Player player)
        {
            foreach (Player p in Players)
            {
                if (p != player) return p;
            }
            return null;
        }

        string OtherID(string id)
        {
            foreach (Player p in Players)
            {
                if (p.ConnectUserId != id) return p.ConnectUserId;
            }
            return string.Empty;
        }

        public override void GotMessage(Player player, Message message)
        {
            int type;
            if (!int.TryParse(message.Type, out type)) return;
            Player other = OtherOf(player);
            object[] values = Values(message);
            // Sync messages 2..13 go to the other player as the matching result (10001 + id).
            if (type >= 2 && type <= 13 && type != ReqChangeTurn)
            {
                if (other != null) other.Send((10001 + type).ToString(), values);
                return;
            }
            switch (type)
            {
                case ReqEnemyUserID:
                    if (other != null) player.Send(RltEnemyUserID.ToString(), other.ConnectUserId);
                    break;
                case SyncShotCurrTime:
                    if (other != null) other.Send(RltShotCurrTime.ToString(), values);
                    break;
                case ReqStartGame:
                    ready.Add(player.ConnectUserId);
                    // Only 8 ball's turns are run here; the other rooms pair and relay.
                    if (ready.Count == 2 && current.Length == 0 && Players.Count == 2 && RoomType.StartsWith("E"))
                    {
                        current = Players[0].ConnectUserId;
                        SendTurn(true);
                    }
                    break;
                case SyncInHole:
                    potted.Add(message.GetInt(1));
                    pottedHoles.Add(message.GetInt(0));
                    down.Add(message.GetInt(1));
                    break;
                case SyncBallPos:
                    if (other != null) other.Send(RltBallPos.ToString(), values);
                    if (player.ConnectUserId == current && !finished)
                    {
                        uint n = message.Count;
                        rand = message.GetLong(n - 1);
                        ShotOver(message.GetInt(n - 3), message.GetInt(n - 2));
                        potted.Clear();
                        pottedHoles.Clear();
                        firstShot = false;
                    }
                    break;
                case ReqChangeTurn:
                    if (player.ConnectUserId == current && !finished) TimedOut();
                    break;
                case ReqSelectHole:
                    calledHole = message.GetInt(0);
                    Broadcast(RltSelectHole.ToString(), calledHole);
                    break;
                case ReqWonGame:
                    End(player.ConnectUserId);
                    break;
                case ReqExitGame:
                    if (!finished && other != null) End(other.ConnectUserId);
                    break;
                case ReqChat:
                    if (other != null) other.Send(RltChat.ToString(), values);
                    break;
                case ReqReMatch:
                    if (other != null) other.Send(RltReMatchingState.ToString(), message.GetBoolean(0) ? 1 : 0);
                    break;
            }
        }

        static object[] Values(Message message)
        {
            object[] values = new object[message.Count];
            for (uint i = 0; i < message.Count; i++) values[i] = message[i];
            return values;
        }

        void SendTurn(bool obeyRules)
        {
            bool selectHole = Cleared(GroupOf(current), true) && !down.Contains(8);
            calledHole = -1;
            Broadcast(RltCurrentPlayerAndTime.ToString(), current, ShotTime, obeyRules, firstShot, selectHole, rand);
        }

        void TimedOut()
        {
            int count;
            timeOuts.TryGetValue(current, out count);
            timeOuts[current] = ++count;
            if (count >= 3)
            {
                End(OtherID(current));
                return;
            }
            current = OtherID(current);
            SendTurn(false);
        }

        void End(string winner)
        {
            if (finished) return;
            finished = true;
            Broadcast(RltSingleGameResult.ToString(), winner);
        }

        int GroupOf(string id)
        {
            if (smallOwner.Length == 0) return 0;
            return smallOwner == id ? -1 : 1;
        }

        bool Cleared(int group, bool countThisShot)
        {
            if (group == 0) return false;
            for (int id = group < 0 ? 1 : 9; id <= (group < 0 ? 7 : 15); id++)
            {
                if (!down.Contains(id)) return false;
                if (!countThisShot && potted.Contains(id)) return false;
            }
            return true;
        }

        /// <summary>The 8 ball rules of the client's own server (ClientServer), applied to the shooter's report.</summary>
        void ShotOver(int firstHit, int walls)
        {
            string shooter = current;
            int group = GroupOf(shooter);
            bool onEight = Cleared(group, false);
            bool foul;
            if (firstHit < 0 || potted.Contains(0)) foul = true;
            else if (onEight) foul = firstHit != 8;
            else if (group == 0) foul = firstHit == 8;
            else foul = firstHit == 8 || (firstHit - 8) * group < 0;
            if (!foul && potted.Count == 0 && walls == 0 && !firstShot) foul = true;
            down.Remove(0);
            if (potted.Contains(8))
            {
                int hole = pottedHoles[potted.IndexOf(8)];
                bool won = onEight && !foul && (calledHole < 0 || hole == calledHole);
                End(won ? shooter : OtherID(shooter));
                return;
            }
            if (!foul && group == 0)
            {
                foreach (int id in potted)
                {
                    if (id == 0 || id == 8) continue;
                    smallOwner = id < 8 ? shooter : OtherID(shooter);
                    group = GroupOf(shooter);
                    Broadcast(RltTargetBall.ToString(), shooter, id < 8);
                    break;
                }
            }
            bool again = false;
            if (!foul)
            {
                foreach (int id in potted)
                {
                    if (id != 0 && id != 8 && (group == 0 || (id - 8) * group > 0)) again = true;
                }
            }
            if (!again) current = OtherID(shooter);
            SendTurn(!foul);
        }

        /// <summary>Runs the action on the main thread once the game time has gone on by the seconds.</summary>
        static void After(float seconds, Action action)
        {
            float at = Time.time + seconds;
            Action tick = null;
            tick = delegate
            {
                if (Time.time >= at) action();
                else Engine.Post(tick);
            };
            Engine.Post(tick);
        }
    }
}
