// Stand-in for the game server's single-match rooms (room types ESingleN for 8 ball, SSingleN for
// snooker, NSingleN for side pocket): it pairs the two players who join, relays each player's
// Sync messages to the other, answers the room requests, and runs the turns of 8 ball from what
// the shooter's client reports: 8 ball, side pocket (9 ball) and snooker, as the client's own
// servers for a game against the computer run them. A player left alone for a while (at once, one
// whom side pocket's shared match room sent alone) is given the computer as the opponent (an "AI"
// id) and let go, so the client plays the AI on its own. A pair pays the room's entry fee; when
// a match ends, the winner takes both, each player gets the match's experience
// (MyRoom.MatchFinished), and the winner's weekly winnings and this week's ranks are brought up
// to date. When both ask for a rematch, the room starts anew.
using System;
using System.Collections.Generic;
using System.Linq;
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

        const int RltCurrentPlayerAndTimeSnooker = 10035, RltSnookerScore = 10036, RltCurrentPlayerAndTimeSide = 10057;
        const int RltSingleRoomMatchResult = 10001, RltEnemyUserID = 10002, RltCurrentPlayerAndTime = 10009, RltBallPos = 10016,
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
        readonly HashSet<string> rematch = new HashSet<string>();
        static int nextAI;
        string current = string.Empty;
        string smallOwner = string.Empty;
        bool firstShot = true;
        bool finished;
        int calledHole = -1;
        long rand;

        /// <summary>The type of the match room each user joined last, which tells its game to MyRoom.</summary>
        internal static readonly Dictionary<string, string> LastRoomType = new Dictionary<string, string>();

        static MatchRoom()
        {
            Engine.Resetting += LastRoomType.Clear;
        }

        public override void UserJoined(Player player)
        {
            LastRoomType[player.ConnectUserId] = RoomType;
            // A user joining again takes the place of its earlier seat, never both.
            players.RemoveAll(p => p != player && p.ConnectUserId == player.ConnectUserId);
            if (Players.Count == 1)
            {
                Player alone = player;
                Engine.After(Side && MatchRoomLobby.Alone.Remove(player.ConnectUserId) ? 0f : WaitForOpponent, delegate
                {
                    if (Players.Count != 1 || Players[0] != alone) return;
                    // No one came: the computer is the opponent, and the room lets the player go.
                    RoomData["count"] = "2";
                    alone.Send(RltSingleRoomMatchResult.ToString(), 0L, "Success");
                    // The computer's profile is the one the client shows for it (ClientServerBase.NewAIRole).
                    string ai = "AI" + (++nextAI);
                    Service.Current.Table("UserBase")[ai] = new DatabaseObject { Table = "UserBase", Key = ai }.Set("NickName", "AI")
                        .Set("Level", 1).Set("UsingCue", MyRoomPlayer.Of(MyRoomPlayer.ServerIDOf(alone.ConnectUserId)).User.GetInt("UsingCue", 400));
                    alone.Send(RltEnemyUserID.ToString(), ai);
                    Engine.After(1f, alone.Disconnect);
                });
                return;
            }
            if (Players.Count == 2)
            {
                RoomData["count"] = "2";
                foreach (Player each in Players) each.Send(RltSingleRoomMatchResult.ToString(), 0L, "Success");
                Pair();
            }
        }

        /// <summary>Each player pays the room's entry fee and hears who the other is.</summary>
        void Pair()
        {
            foreach (Player each in Players)
            {
                MyRoomPlayer data = MyRoomPlayer.Of(MyRoomPlayer.ServerIDOf(each.ConnectUserId));
                data.Pay(EntryFee(), 0);
                MyRoom.SendCoins(each, data);
            }
            Players[0].Send(RltEnemyUserID.ToString(), Players[1].ConnectUserId);
            Players[1].Send(RltEnemyUserID.ToString(), Players[0].ConnectUserId);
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
                    if (ready.Count == 2 && current.Length == 0 && Players.Count == 2)
                    {
                        current = Players[0].ConnectUserId;
                        SendTurn(true);
                    }
                    break;
                case SyncInHole:
                    if (finished) break;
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
                case ReqGiveShot:
                    // After the other player's foul, the shooter asks them to play again.
                    if (!finished && lastFouler != null && lastFouler != current && player.ConnectUserId == current)
                    {
                        current = lastFouler;
                        lastFouler = null;
                        SendTurn(true);
                    }
                    break;
                case ReqChat:
                    if (other != null) other.Send(RltChat.ToString(), values);
                    break;
                case ReqReMatch:
                    if (!message.GetBoolean(0)) rematch.Clear();
                    else rematch.Add(player.ConnectUserId);
                    if (other != null && rematch.Count == 2 && finished)
                    {
                        // Both asked: the room starts anew, and the table is loaded again.
                        Restart();
                        Broadcast(RltReMatchingState.ToString(), 2);
                        Pair();
                    }
                    else if (other != null) other.Send(RltReMatchingState.ToString(), message.GetBoolean(0) ? 1 : 0);
                    break;
            }
        }

        static object[] Values(Message message)
        {
            object[] values = new object[message.Count];
            for (uint i = 0; i < message.Count; i++) values[i] = message[i];
            return values;
        }

        bool Snooker
        {
            get { return RoomType.StartsWith("S"); }
        }

        bool Side
        {
            get { return RoomType.StartsWith("N"); }
        }

        void SendTurn(bool obeyRules)
        {
            if (Snooker)
            {
                SendSnookerTurn(obeyRules);
                return;
            }
            if (Side)
            {
                Broadcast(RltCurrentPlayerAndTimeSide.ToString(), current, ShotTime, obeyRules, firstShot, false, rand, Lowest(false));
                return;
            }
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
            if (Snooker) target = RedsLeft() > 0 ? 1 : LowestColour();
            SendTurn(false);
        }

        void End(string winner)
        {
            if (finished) return;
            finished = true;
            Broadcast(RltSingleGameResult.ToString(), winner);
            long prize = Prize(EntryFee());
            CountWinnings(winner, prize);
            foreach (Player each in Players)
            {
                MyRoomPlayer data = MyRoomPlayer.Of(MyRoomPlayer.ServerIDOf(each.ConnectUserId));
                bool won = each.ConnectUserId == winner;
                if (won) data.Coins.Set("Coins", data.Coins.GetLong("Coins") + prize);
                MyRoom.MatchFinished(each, data, won, won ? prize : 0);
                MyRoom.SendCoins(each, data);
            }
        }

        /// <summary>A new game in the same room: the table, the turns and the scores as at the start.</summary>
        void Restart()
        {
            ready.Clear();
            rematch.Clear();
            potted.Clear();
            pottedHoles.Clear();
            down.Clear();
            timeOuts.Clear();
            scores.Clear();
            current = smallOwner = string.Empty;
            firstShot = true;
            finished = false;
            calledHole = -1;
            target = 1;
            lastFouler = null;
        }

        long EntryFee()
        {
            string config = Snooker ? "SingleRoomConfigureSnooker" : Side ? "SingleRoomConfigure9Ball" : "SingleRoomConfigure8Ball";
            return MyRoomConfig.Table(config).Where(room => (string)room["RoomType"] == RoomType).Select(room => Convert.ToInt64(room["Entryfee"])).FirstOrDefault();
        }

        /// <summary>
        /// The winner takes both entry fees of the room, less the game fee's cut when a special
        /// activity changes it, as the client's end screen counts them.
        /// </summary>
        internal static long Prize(long entryFee)
        {
            long prize = 2 * entryFee;
            DatabaseObject special;
            float fee = Service.Current.Table("SpecialActivity").TryGetValue("current", out special) ? special.GetFloat("GameFee", 1f) : 1f;
            if (fee != 1f) prize -= (int)(0.05f * fee * prize);
            return prize;
        }

        // The weekly ranks: weeks start on Monday, numbered from the week of 1 January 2001 (week 1),
        // as the client numbers them. A player's UserBase keeps this week's winnings in Week1 and
        // Winnings1, the week before in Week2 and Winnings2.

        static int ThisWeek()
        {
            return (int)((DateTime.Now - new DateTime(2001, 1, 1)).TotalDays / 7) + 1;
        }

        /// <summary>
        /// The prize counts in the winner's weekly winnings; this week's world ranking and the
        /// winner's country ranking are ordered again by the players' winnings.
        /// </summary>
        internal static void CountWinnings(string winner, long prize)
        {
            DatabaseObject user;
            if (!Service.Current.Table("UserBase").TryGetValue(winner, out user)) return;
            int week = ThisWeek();
            if (user.GetInt("Week1", 0) == week)
            {
                user.Set("Winnings1", user.GetLong("Winnings1", 0) + prize);
            }
            else
            {
                user.Set("Week2", user.GetInt("Week1", 0)).Set("Winnings2", user.GetLong("Winnings1", 0));
                user.Set("Week1", week).Set("Winnings1", prize);
            }
            Rank("WorldRank", week.ToString(), null, week);
            string country = user.GetString("Country", string.Empty);
            if (country.Length > 0) Rank("CountryRank", country + "_" + week, country, week);
        }

        /// <summary>The players with winnings this week (of the country, when given), the most first.</summary>
        static void Rank(string table, string key, string country, int week)
        {
            List<DatabaseObject> ranked = new List<DatabaseObject>();
            foreach (DatabaseObject user in Service.Current.Table("UserBase").Values)
            {
                if (user.GetInt("Week1", 0) != week || user.GetLong("Winnings1", 0) <= 0) continue;
                if (country != null && user.GetString("Country", string.Empty) != country) continue;
                ranked.Add(user);
            }
            DatabaseArray list = new DatabaseArray();
            foreach (DatabaseObject user in ranked.OrderByDescending(u => u.GetLong("Winnings1", 0))) list.Add(user.Key);
            Service.Current.Table(table)[key] = new DatabaseObject { Table = table, Key = key }.Set("List", list);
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
            if (Snooker)
            {
                SnookerShotOver(firstHit);
                return;
            }
            if (Side)
            {
                SideShotOver(firstHit, walls);
                return;
            }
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

        // Side pocket (9 ball): the lowest ball first; a pot without a foul keeps the turn; the
        // 9 without a foul wins, on a foul it goes back to the table.

        /// <summary>The lowest ball on the table (counting the balls of the running shot when asked).</summary>
        int Lowest(bool beforeShot)
        {
            for (int id = 1; id <= 9; id++)
            {
                if (!down.Contains(id) || (beforeShot && potted.Contains(id))) return id;
            }
            return 9;
        }

        void SideShotOver(int firstHit, int walls)
        {
            string shooter = current;
            bool foul = firstHit != Lowest(true) || potted.Contains(0);
            if (!foul && potted.Count == 0 && walls == 0 && !firstShot) foul = true;
            down.Remove(0);
            if (potted.Contains(9))
            {
                if (!foul)
                {
                    End(shooter);
                    return;
                }
                down.Remove(9);
            }
            if (foul || potted.Count == 0) current = OtherID(shooter);
            SendTurn(!foul);
        }

        // Snooker: reds 1-15 (1 point), colours 16-21 (2-7 points); the ball on is a red, after a
        // red any colour, once the reds are gone the colours in order. A foul gives the other
        // player at least 4. Colours potted while reds are left, or on a foul, go back.

        int target = 1;
        int deltaScore;
        string lastFouler;
        bool resetWhite;
        readonly Dictionary<string, int> scores = new Dictionary<string, int>();

        int RedsLeft()
        {
            int n = 0;
            for (int id = 1; id <= 15; id++)
            {
                if (!down.Contains(id)) n++;
            }
            return n;
        }

        int LowestColour()
        {
            for (int id = 16; id <= 21; id++)
            {
                if (!down.Contains(id)) return id - 14;
            }
            return 8;
        }

        static int Value(int id)
        {
            return id <= 15 ? 1 : id - 14;
        }

        static bool IsOn(int id, int on)
        {
            if (on == 1) return id >= 1 && id <= 15;
            if (on == 0) return id >= 16;
            return id == on + 14;
        }

        int Score(string id)
        {
            int score;
            scores.TryGetValue(id, out score);
            return score;
        }

        void SendSnookerTurn(bool obeyRules)
        {
            // The client puts back the colours that are down from the ball on (or all, after a
            // foul or while the ball on is at most the yellow); the room's table follows.
            if (!obeyRules || target <= 2)
            {
                for (int id = System.Math.Max(16, target + 14); id <= 21; id++) down.Remove(id);
            }
            string first = Players[0].ConnectUserId;
            Broadcast(RltSnookerScore.ToString(), first, Score(first), Score(OtherID(first)));
            Broadcast(RltCurrentPlayerAndTimeSnooker.ToString(), current, ShotTime, obeyRules, resetWhite, firstShot, rand, target, deltaScore);
            resetWhite = false;
            deltaScore = 0;
        }

        void SnookerShotOver(int firstHit)
        {
            string shooter = current;
            int on = target;
            bool foul = firstHit < 0 || potted.Contains(0) || !IsOn(firstHit, on);
            int penalty = 4;
            if (firstHit > 0) penalty = System.Math.Max(penalty, Value(firstHit));
            int points = 0;
            bool pottedRed = false;
            foreach (int id in potted)
            {
                if (id == 0) continue;
                if (IsOn(id, on) && (on != 0 || id == firstHit))
                {
                    points += Value(id);
                    if (id <= 15) pottedRed = true;
                }
                else
                {
                    foul = true;
                    penalty = System.Math.Max(penalty, Value(id));
                }
            }
            down.Remove(0);
            if (foul)
            {
                scores[OtherID(shooter)] = Score(OtherID(shooter)) + penalty;
                lastFouler = shooter;
                resetWhite = potted.Contains(0);
                current = OtherID(shooter);
                target = RedsLeft() > 0 ? 1 : LowestColour();
                if (target > 7)
                {
                    EndByScore(shooter);
                    return;
                }
                SendTurn(false);
                return;
            }
            lastFouler = null;
            scores[shooter] = Score(shooter) + points;
            deltaScore = points;
            if (points > 0)
            {
                if (pottedRed) target = 0;
                else if (on == 0 || on == 1) target = RedsLeft() > 0 ? 1 : 2;
                else target = on + 1;
                if (target > 7)
                {
                    EndByScore(shooter);
                    return;
                }
            }
            else
            {
                current = OtherID(shooter);
                target = RedsLeft() > 0 ? 1 : (on >= 2 ? on : 2);
            }
            SendTurn(true);
        }

        void EndByScore(string lastShooter)
        {
            string other = OtherID(lastShooter);
            string first = Players[0].ConnectUserId;
            Broadcast(RltSnookerScore.ToString(), first, Score(first), Score(OtherID(first)));
            End(Score(lastShooter) >= Score(other) ? lastShooter : other);
        }
    }
}
