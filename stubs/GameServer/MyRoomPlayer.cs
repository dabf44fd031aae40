// Stand-in for the game server's view of one player's data in BigDB: the player's objects, made on
// the first login with the values the client starts from.
using System;
using System.Collections.Generic;
using PlayerIOClient;

namespace GameServer
{
    internal class MyRoomPlayer
    {
        public DatabaseObject User, Coins, Contest, Cues, Tech, Frags;

        /// <summary>The server id of the profile the account logs in to: its own, or the one it was bound to.</summary>
        public static string ServerIDOf(string account)
        {
            DatabaseObject bound;
            return Service.Current.Table("MyRoomProfile").TryGetValue(account, out bound) ? bound.GetString("ServerID") : account;
        }

        public static void Bind(string account, string serverID)
        {
            Service.Current.Table("MyRoomProfile")[account] = new DatabaseObject { Table = "MyRoomProfile", Key = account }.Set("ServerID", serverID);
        }

        /// <summary>The stored objects of the player with this server id, made when there are none.</summary>
        public static MyRoomPlayer Of(string serverID)
        {
            MyRoomPlayer p = new MyRoomPlayer();
            p.User = Stored("UserBase", serverID, o => o
                // The client shows a player without a name as "Guest".
                .Set("NickName", "Guest").Set("IconUrl", string.Empty).Set("Country", string.Empty)
                .Set("Level", 1).Set("Exp", 0).Set("Vip", 0).Set("UsingCue", 400).Set("LevelGiftMask", 0)
                .Set("Fb", false).Set("PurchasedUser", false).Set("Week1", 0).Set("Week2", 0)
                .Set("Winnings1", 0L).Set("Winnings2", 0L).Set("GotWeek", 0).Set("GotCountryWeek", 0));
            p.Coins = Stored("PlayerCoinsAssets", serverID, o => o
                .Set("Coins", 0L).Set("Cash", 0).Set("Box", 0).Set("Score", 0).Set("SevenSignCount", 0)
                // Free coins never taken: the client reads them as taken at the earliest time.
                .Set("FreeTime", DateTime.MinValue));
            p.Contest = Stored("PlayerContestAssets", serverID, o => o
                .Set("TotalGames", 0).Set("WinGames", 0).Set("WinStreak", 0).Set("BallsPotted", 0).Set("TotalWinnings", 0L));
            p.Cues = Stored("PlayerCuesAssets", serverID, o => o.Set("CuesList", new DatabaseArray()));
            p.Tech = Stored("PlayerTechAssets", serverID, o =>
            {
                foreach (string track in new[] { "Force", "Aim", "Spin", "Trace", "Time", "Exp", "Coins" })
                    o.Set(track, 0).Set("Max" + track, 0);
                return o.Set("Last", 0);
            });
            // The count of each cue's fragments, one property a cue id.
            p.Frags = Stored("PlayerCueFrags", serverID, o => o);
            return p;
        }

        static DatabaseObject Stored(string table, string key, Func<DatabaseObject, DatabaseObject> fresh)
        {
            Dictionary<string, DatabaseObject> rows = Service.Current.Table(table);
            DatabaseObject o;
            if (!rows.TryGetValue(key, out o))
            {
                o = fresh(new DatabaseObject { Table = table, Key = key });
                rows[key] = o;
            }
            return o;
        }

        public DatabaseArray CueList()
        {
            DatabaseArray list = Cues.GetArray("CuesList");
            if (list == null)
            {
                list = new DatabaseArray();
                Cues.Set("CuesList", list);
            }
            return list;
        }

        /// <summary>The index of the cue in the player's cues, or -1.</summary>
        public int CueIndex(int cueID)
        {
            DatabaseArray list = CueList();
            for (int i = 0; i < list.Count; i++)
                if (list.GetObject(i) != null && list.GetObject(i).GetInt("Id", -1) == cueID) return i;
            return -1;
        }

        /// <summary>A cue for the player; a lifetime of 0 minutes lasts for ever.</summary>
        public void AddCue(int cueID, DateTime gotTime, int lifeTime)
        {
            CueList().Add(new DatabaseObject().Set("Id", cueID).Set("GotTime", gotTime).Set("LifeTime", lifeTime).Set("UsedTimes", 0));
        }

        /// <summary>Takes the coins and cash when the player has both; false when not.</summary>
        public bool Pay(long coins, int cash)
        {
            if (Coins.GetLong("Coins") < coins || Coins.GetInt("Cash") < cash) return false;
            Coins.Set("Coins", Coins.GetLong("Coins") - coins);
            Coins.Set("Cash", Coins.GetInt("Cash") - cash);
            return true;
        }
    }
}
