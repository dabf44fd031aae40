// Stand-in for the game server's 28 room: the player who joins sits at a table of three whose
// other seats the server plays. It deals each seat a hidden ball, runs the turns of calls, raises
// and folds with the stakes of the chosen hall, hands out the public balls taken, judges the
// balls as the client shows them and moves the coins; the player's coins are kept in BigDB
// (PlayerCoinsAssets under the player's server id). A player who leaves a running game and
// enters the same hall again is seated back at it. Its waits run on the game's clock.
using System;
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using UnityEngine;

namespace GameServer
{
    public class TwentyEightRoom : RoomHandler
    {
        // The message ids of the 28 game (the client's MsgType).
        const string Req28Call = "59";
        const string Req28Raise = "60";
        const string Req28ShowScore = "61";
        const string Req28Fold = "62";
        const string Rlt28Call = "10061";
        const string Rlt28ChangeTurn = "10062";
        const string Rlt28Fold = "10063";
        const string Rlt28GoRoomStart = "10065";
        const string Rlt28PlayerComeIn = "10066";
        const string Rlt28PlayerLeave = "10067";
        const string Rlt28Raise = "10068";
        const string Rlt28Result = "10069";
        const string Rlt28ShowScore = "10070";
        const string Rlt28StartGame = "10071";
        const string Rlt28JoinRoomFaild = "10072";
        const string Rlt28GoRoomGaming = "10064";

        /// <summary>Seconds: the countdown before a game, the dealing of the hidden balls, a turn,
        /// a server seat's thinking, and from a result to the table's clearing (the client waits
        /// as long, then counts NextCountdown down to the next game).</summary>
        const float StartDelay = 5f;
        const float DealTime = 3.5f;
        const float TurnTime = 15f;
        const float ThinkTime = 1.5f;
        const float ResultDelay = 6f;
        const float NextCountdown = 8f;

        const int Seats = 3;

        /// <summary>A hall as the client's _28Data has it: the raise stakes, the stake of a
        /// game, the least coins to sit down with and the rounds of a game.</summary>
        class Hall
        {
            public long[] stakes;
            public long roomStake;
            public long bound;
            public int maxRound;
        }

        static readonly Hall Hall100 = new Hall { stakes = new long[] { 5, 10, 15, 25, 50 }, roomStake = 5, bound = 100, maxRound = 10 };
        static readonly Hall Hall1000 = new Hall { stakes = new long[] { 100, 200, 300, 1000, 2000 }, roomStake = 100, bound = 1000, maxRound = 15 };

        static readonly string[] Names = { "Omar", "Lina", "Karim", "Sara", "Yusuf", "Nadia" };

        class Seat
        {
            public string serverID;
            public long coins;
            /// <summary>The player at the seat; null for a seat the server plays.</summary>
            public Player player;
            public bool folded;
            public bool burst;
            public bool allIn;
            public int hidden;
            public readonly List<int> balls = new List<int>();
            /// <summary>The coins the seat put in this game.</summary>
            public long paid;

            public int Count { get { return balls.Sum(); } }
            public int Score { get { return Count + hidden; } }
            public bool In { get { return !folded && !burst; } }
        }

        readonly Seat[] seats = new Seat[Seats];
        readonly List<int> deck = new List<int>();
        Hall hall;
        int humanSeat;
        bool closed;
        bool gaming;
        int firstSeat;
        int actor;
        int round;
        long stake;
        int turn;
        int winner = -1;
        bool canShowScore;
        int robots;
        /// <summary>The player left the running game, which goes on without them until it ends.</summary>
        bool away;
        /// <summary>The running table this room's player was seated back at, which takes the room's messages.</summary>
        TwentyEightRoom table;

        /// <summary>The running tables that their player left, by the player's server id.</summary>
        static readonly Dictionary<string, TwentyEightRoom> left = new Dictionary<string, TwentyEightRoom>();

        static TwentyEightRoom()
        {
            Engine.Resetting += left.Clear;
        }

        public override void UserJoined(Player player)
        {
            string h;
            hall = RoomData.TryGetValue("hall", out h) && h == "1000" ? Hall1000 : Hall100;
            string serverID;
            if (!player.JoinData.TryGetValue("serverID", out serverID) || string.IsNullOrEmpty(serverID)) serverID = player.ConnectUserId;
            TwentyEightRoom running;
            if (left.TryGetValue(serverID, out running) && running.away && !running.closed && running.hall == hall)
            {
                table = running;
                running.SeatBack(player);
                return;
            }
            long coins = StoredCoins(serverID).GetLong("Coins", 0);
            if (gaming || seats.Any(s => s != null && s.player != null) || coins < hall.bound)
            {
                player.Send(Rlt28JoinRoomFaild);
                player.Disconnect();
                return;
            }
            humanSeat = 0;
            seats[humanSeat] = new Seat { serverID = serverID, coins = coins, player = player };
            for (int i = 0; i < Seats; i++)
                if (i != humanSeat) seats[i] = NewRobot();
            firstSeat = humanSeat;
            player.Send(Rlt28GoRoomStart, humanSeat, string.Join(",", seats.Select(s => s.serverID)),
                string.Join(",", seats.Select(s => s.coins)), StartDelay);
            After(StartDelay, StartGame);
        }

        /// <summary>
        /// The room's games end with its player; a running game goes on without them (their
        /// turns run out) until it ends, and they may come back to it. A player it refused leaves
        /// it as it was.
        /// </summary>
        public override void UserLeft(Player player)
        {
            if (table != null)
            {
                table.players.Remove(player);
                table.UserLeft(player);
                return;
            }
            if (seats[humanSeat] == null || seats[humanSeat].player != player) return;
            if (!gaming)
            {
                closed = true;
                return;
            }
            away = true;
            left[seats[humanSeat].serverID] = this;
        }

        /// <summary>The player who left the running game sits at their seat again, and sees the table as it is.</summary>
        void SeatBack(Player player)
        {
            Seat seat = seats[humanSeat];
            away = false;
            left.Remove(seat.serverID);
            seat.player = player;
            players.Add(player);
            string balls = string.Join(";", Enumerable.Range(0, Seats).Select(i => i + ":" + string.Join(",", seats[i].balls)));
            player.Send(Rlt28GoRoomGaming, humanSeat, string.Join(",", seats.Select(s => s.serverID)),
                string.Join(",", seats.Select(s => s.coins)), balls, firstSeat, actor, round, stake, seats.Sum(s => s.paid));
        }

        public override void GotMessage(Player player, Message message)
        {
            if (table != null)
            {
                table.GotMessage(player, message);
                return;
            }
            Seat seat = seats[humanSeat];
            if (seat == null || seat.player != player) return;
            if (message.Type == Req28ShowScore)
            {
                if (canShowScore && winner == humanSeat)
                {
                    canShowScore = false;
                    Broadcast(Rlt28ShowScore, seat.hidden);
                }
                return;
            }
            if (!gaming || actor != humanSeat)
            {
                Debug.Log("28 room: not the player's turn, " + message);
                return;
            }
            switch (message.Type)
            {
                case Req28Call:
                    Call(humanSeat, message.GetBoolean(2));
                    break;
                case Req28Raise:
                    long to = message.GetLong(0);
                    if (!CanRaise(seat, to))
                    {
                        Debug.Log("28 room: no raise to " + to);
                        return;
                    }
                    Raise(humanSeat, to, message.GetBoolean(1));
                    break;
                case Req28Fold:
                    Fold(humanSeat);
                    break;
            }
        }

        Seat NewRobot()
        {
            robots++;
            string id = RoomId + "-seat" + robots;
            DatabaseObject user = new DatabaseObject { Table = "UserBase", Key = id };
            user.Set("NickName", Names[(robots - 1) % Names.Length]).Set("Level", 1);
            Service.Current.Table("UserBase")[id] = user;
            return new Seat { serverID = id, coins = hall.bound * 50 };
        }

        /// <summary>The player's stored coins object, made when the player has none.</summary>
        static DatabaseObject StoredCoins(string serverID)
        {
            Dictionary<string, DatabaseObject> table = Service.Current.Table("PlayerCoinsAssets");
            DatabaseObject stored;
            if (!table.TryGetValue(serverID, out stored))
                table[serverID] = stored = new DatabaseObject { Table = "PlayerCoinsAssets", Key = serverID };
            return stored;
        }

        /// <summary>Moves coins to (or, negative, from) the seat; the player's are stored.</summary>
        void MoveCoins(Seat seat, long delta)
        {
            seat.coins += delta;
            if (seat.player != null)
            {
                DatabaseObject stored = StoredCoins(seat.serverID);
                stored.Set("Coins", stored.GetLong("Coins", 0) + delta);
            }
        }

        /// <summary>Every seat pays the stake of the game once for each seat, as the client
        /// takes it; the hidden balls are dealt and the first seat acts.</summary>
        void StartGame()
        {
            if (away)
            {
                closed = true;
                left.Remove(seats[humanSeat].serverID);
            }
            if (closed || seats[humanSeat].coins < hall.bound) return;
            deck.Clear();
            for (int ball = 1; ball <= 15; ball++) deck.Insert(UnityEngine.Random.Range(0, deck.Count + 1), ball);
            foreach (Seat seat in seats)
            {
                seat.folded = seat.burst = seat.allIn = false;
                seat.balls.Clear();
                seat.paid = Math.Min(seat.coins, Seats * hall.roomStake);
                MoveCoins(seat, -seat.paid);
                seat.hidden = Draw();
            }
            gaming = true;
            canShowScore = false;
            winner = -1;
            stake = hall.roomStake;
            round = 1;
            seats[humanSeat].player.Send(Rlt28StartGame, seats[humanSeat].hidden, firstSeat);
            BeginTurn(firstSeat, DealTime);
        }

        int Draw()
        {
            if (deck.Count == 0) return 0;
            int ball = deck[0];
            deck.RemoveAt(0);
            return ball;
        }

        /// <summary>The seat's turn: a server seat acts after a while, the player folds when the
        /// turn runs out.</summary>
        void BeginTurn(int seat, float extra)
        {
            actor = seat;
            int mine = ++turn;
            if (seats[seat].player == null)
                After(extra + ThinkTime, () => { if (turn == mine) PlayRobot(seat); });
            else
                After(extra + TurnTime, () => { if (turn == mine) Fold(seat); });
        }

        /// <summary>The plain rule of a server seat: a score over 28 folds; the first round and a
        /// score up to 18 take a ball; a score of 25 or more raises when it can; else it calls
        /// without a ball.</summary>
        void PlayRobot(int index)
        {
            Seat seat = seats[index];
            if (seat.Score > 28)
            {
                Fold(index);
                return;
            }
            if (round == 1 || seat.Score <= 18)
            {
                Call(index, true);
                return;
            }
            long higher = hall.stakes.Where(s => s > stake).DefaultIfEmpty(0).First();
            if (seat.Score >= 25 && higher > 0 && CanRaise(seat, higher))
            {
                Raise(index, higher, false);
                return;
            }
            Call(index, false);
        }

        /// <summary>A raise goes to a stake of the hall, not below the present one, within the
        /// seat's coins; the two highest only from the third round, as the client's buttons.</summary>
        bool CanRaise(Seat seat, long to)
        {
            int index = Array.IndexOf(hall.stakes, to);
            return index >= 0 && to >= stake && to <= seat.coins && (index <= 2 || round >= 3);
        }

        /// <summary>The seat puts in the stake (all it has when that is not more) and takes a
        /// public ball if asked; going all in takes none, as the client shows no ball then.</summary>
        void Call(int index, bool getBall)
        {
            Seat seat = seats[index];
            bool allIn = seat.coins <= stake;
            long coins = Math.Min(seat.coins, stake);
            MoveCoins(seat, -coins);
            seat.paid += coins;
            seat.allIn = allIn;
            int ball = getBall && !allIn ? Take(seat) : 0;
            Broadcast(Rlt28Call, index, coins, ball, allIn);
            NextTurn();
        }

        void Raise(int index, long to, bool getBall)
        {
            Seat seat = seats[index];
            MoveCoins(seat, -to);
            seat.paid += to;
            seat.allIn = seat.coins == 0;
            stake = to;
            int ball = getBall ? Take(seat) : 0;
            Broadcast(Rlt28Raise, index, to, ball);
            NextTurn();
        }

        void Fold(int index)
        {
            seats[index].folded = true;
            Broadcast(Rlt28Fold, index);
            NextTurn();
        }

        /// <summary>A public ball for the seat; 28 or more on its public balls is a burst.</summary>
        int Take(Seat seat)
        {
            int ball = Draw();
            if (ball == 0) return 0;
            seat.balls.Add(ball);
            if (seat.Count >= 28) seat.burst = true;
            return ball;
        }

        /// <summary>The next seat in order that is in and has coins acts; going past the first
        /// seat starts a round. The game ends with one seat in, no seat able to act, or the
        /// rounds of the hall played.</summary>
        void NextTurn()
        {
            turn++;
            if (seats.Count(s => s.In) <= 1)
            {
                Finish();
                return;
            }
            int next = -1;
            for (int step = 1; step <= Seats; step++)
            {
                int i = (actor + step) % Seats;
                if (seats[i].In && !seats[i].allIn)
                {
                    next = i;
                    break;
                }
            }
            if (next < 0)
            {
                Finish();
                return;
            }
            if ((next - firstSeat + Seats) % Seats <= (actor - firstSeat + Seats) % Seats) round++;
            if (round > hall.maxRound)
            {
                Finish();
                return;
            }
            Broadcast(Rlt28ChangeTurn, next);
            BeginTurn(next, 0f);
        }

        /// <summary>The winner as the client judges the seats still in: the best score not over
        /// 28; on a tie the most public balls among the tied seats (with none under 29, among
        /// all those seats), then the highest public ball. The winner takes all that was put
        /// in.</summary>
        int Judge()
        {
            List<int> inGame = Enumerable.Range(0, Seats).Where(i => seats[i].In).ToList();
            if (inGame.Count == 1) return inGame[0];
            int best = inGame.Select(i => seats[i].Score).Where(s => s <= 28).DefaultIfEmpty(-1).Max();
            List<int> top = inGame.Where(i => seats[i].Score == best).ToList();
            if (top.Count == 1) return top[0];
            if (top.Count == 0) top = inGame;
            int most = top.Max(i => seats[i].balls.Count);
            List<int> many = top.Where(i => seats[i].balls.Count == most).ToList();
            if (many.Count == 1) return many[0];
            return many.OrderByDescending(i => seats[i].balls.DefaultIfEmpty(0).Max()).First();
        }

        void Finish()
        {
            gaming = false;
            turn++;
            winner = Judge();
            long pot = seats.Sum(s => s.paid);
            long[] change = new long[Seats];
            change[winner] = pot;
            MoveCoins(seats[winner], pot);
            foreach (Seat seat in seats) seat.paid = 0;
            canShowScore = true;
            Broadcast(Rlt28Result, winner, string.Join(",", change), string.Join(",", seats.Select(s => s.Score)));
            firstSeat = (firstSeat + 1) % Seats;

            // A server seat left with less than the hall asks for leaves after the table has
            // cleared, and another sits down; the countdown then starts again.
            List<int> poor = Enumerable.Range(0, Seats).Where(i => seats[i].player == null && seats[i].coins < hall.bound).ToList();
            if (poor.Count == 0)
            {
                After(ResultDelay + NextCountdown, StartGame);
                return;
            }
            After(ResultDelay + 1f, () =>
            {
                foreach (int i in poor) Broadcast(Rlt28PlayerLeave, i);
            });
            After(ResultDelay + 2f, () =>
            {
                foreach (int i in poor)
                {
                    seats[i] = NewRobot();
                    Broadcast(Rlt28PlayerComeIn, i, seats[i].serverID, seats[i].coins);
                }
            });
            After(ResultDelay + 2f + StartDelay, StartGame);
        }

        /// <summary>Runs the action once the game's clock has gone on by the seconds, unless the
        /// room has closed by then.</summary>
        void After(float seconds, Action action)
        {
            Engine.After(seconds, () => { if (!closed) action(); });
        }
    }
}
