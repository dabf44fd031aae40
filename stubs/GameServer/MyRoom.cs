// Stand-in for the game server's "MyRoom", the player's own room: it answers the player's requests
// for their data (id, profile, coins, cues, technology, sign-in, rewards, shop) from the player's
// objects in BigDB and the shipped configs, tells a finished match's experience and levels (for
// the match rooms too), and creates a new player's data on the first login.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using PlayerIOClient;

namespace GameServer
{
    public class MyRoom : RoomHandler
    {
        // The message ids the client uses (its MsgType).
        const int ReqSaveUserInfo = 14, ReqMyServerID = 15, ReqInitialPlayerInfos = 16, ReqBuyCue = 24,
            SyncPlayWithAIResult = 25, ReqGetFreeCoins = 28, ReqChangeCue = 29, ReqReChargeCue = 30,
            ReqAddTechPoint = 31, ReqOthersAchievements = 32, ReqAddAchievementsProgress = 33, ReqOpenBox = 36,
            ReqActivityProgressInfo = 37, ReqSign = 38, ReqPurchaseProduct = 42, ReqDealOrder = 43,
            ReqBindProfile = 44, ReqBuy = 45, ReqGetTurntableReward = 48, ReqSetCountry = 50, ReqRankReward = 51,
            ReqGetLifeTimeLimitCue = 53, ReqBuyLifeTimeLimitCue = 54, ReqGetActivitySevenSignReward = 56,
            ReqUseCash = 57, ReqUseCoins = 63, SyncAllIsSleeping = 9, ReqGetConditionActivityReward = 40,
            ReqPlayWithAIStart = 26;

        const int RltAllIsSleeping = 10010, RltMyServerID = 10015, RltBuyCue = 10019, RltGetFreeCoins = 10025,
            RltChangeCue = 10026, RltReChargeCueSuccess = 10027, RltAddTechPointSuccess = 10028,
            RltInitialCoinsSuccess = 10029, RltOthersAchievements = 10033, RltAchieveAchievements = 10034, RltGotAssets = 10037,
            RltActivityProgressInfo = 10038, RltPurchaseProduct = 10040, RltDealOrder = 10041, RltBindProfile = 10042,
            RltGetCoinsOrGems = 10046, Rlt7DaysSign = 10049, RltRankReward = 10053, RltGetLifeTimeLimitCue = 10055,
            RltBuyLifeTimeLimitCue = 10056, RltUseCash = 10060, RltLevelUp = 10021, RltVipLevelUp = 10022,
            RltGameFinishedResult = 10047, RltExpChanged = 10051;

        // The asset codes of a reward string "type|value#" (the client's AssetType).
        const int COINS = 1, CASH = 2, VIP = 3, BOX = 4, TECH = 7, CUEFRAGMENT = 8, CUE = 9, EXP = 10;

        /// <summary>The technology tracks in the order of the technology table.</summary>
        static readonly string[] Tracks = { "Force", "Aim", "Spin", "Trace", "Time", "Exp", "Coins" };

        /// <summary>The coins a new player starts with: enough for a few games in the first room.</summary>
        const long NewPlayerCoins = 1000;

        /// <summary>The fragments that make a cue (PopUpGotFragUI: four owned show the cue as got).</summary>
        const int FragsPerCue = 4;

        /// <summary>The experience of a match, won or lost (the client's code gives no amount).</summary>
        const int WinExp = 50, LossExp = 10;

        /// <summary>Where an order of "PurchaseOrder" stands (the client's ePURCHASE_ORDER_STATE).</summary>
        const int UNPROCESSED = 0, PROCESSED = 1;

        public override void GotMessage(Player player, Message message)
        {
            int type;
            if (!int.TryParse(message.Type, out type)) return;
            string id = MyRoomPlayer.ServerIDOf(player.ConnectUserId);
            MyRoomPlayer data = MyRoomPlayer.Of(id);
            switch (type)
            {
                case ReqMyServerID:
                    player.Send(Reply(RltMyServerID, id, Now().ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture), 0L));
                    break;
                case ReqInitialPlayerInfos:
                    // A new player's starting coins come once, with the first login's player infos.
                    if (!data.Coins.Contains("Initial"))
                    {
                        data.Coins.Set("Coins", data.Coins.GetLong("Coins") + NewPlayerCoins).Set("Initial", true);
                    }
                    player.Send(Reply(RltInitialCoinsSuccess));
                    break;
                case ReqSaveUserInfo:
                    if (!string.IsNullOrEmpty(message.GetString(0))) data.User.Set("NickName", message.GetString(0));
                    if (!string.IsNullOrEmpty(message.GetString(1))) data.User.Set("IconUrl", message.GetString(1));
                    break;
                case ReqSetCountry:
                    data.User.Set("Country", message.GetString(0));
                    break;
                case ReqGetFreeCoins:
                    GetFreeCoins(player, data);
                    break;
                case ReqBuyCue:
                    BuyCue(player, data, message.GetInt(0));
                    break;
                case ReqChangeCue:
                    {
                        int cue = message.GetInt(0);
                        if (cue == 400 || data.CueIndex(cue) >= 0) data.User.Set("UsingCue", cue);
                        player.Send(Reply(RltChangeCue, data.User.GetInt("UsingCue")));
                    }
                    break;
                case ReqReChargeCue:
                    ReChargeCue(player, data, message.GetInt(0));
                    break;
                case ReqUseCoins:
                    {
                        long coins = message.GetLong(0);
                        if (data.Coins.GetLong("Coins") >= coins) data.Coins.Set("Coins", data.Coins.GetLong("Coins") - coins);
                        SendCoins(player, data);
                    }
                    break;
                case ReqUseCash:
                    {
                        // Cash bought the coins the player was short of.
                        long coins = message.GetLong(0);
                        int cash = message.GetInt(1);
                        bool paid = data.Coins.GetInt("Cash") >= cash;
                        if (paid)
                        {
                            data.Coins.Set("Cash", data.Coins.GetInt("Cash") - cash);
                            data.Coins.Set("Coins", data.Coins.GetLong("Coins") + coins);
                        }
                        player.Send(Reply(RltUseCash, paid, message.GetInt(2)));
                        SendCoins(player, data);
                    }
                    break;
                case ReqBuy:
                    {
                        // A treasure of the shop: its boxes for its price in cash.
                        List<Dictionary<string, object>> treasures = MyRoomConfig.Table("ShopTreasureConfigure");
                        int item = message.GetInt(0);
                        if (item < 0 || item >= treasures.Count) break;
                        int price = Convert.ToInt32(treasures[item]["Price"]);
                        if (data.Coins.GetInt("Cash") < price)
                        {
                            SendCoins(player, data);
                            break;
                        }
                        data.Coins.Set("Cash", data.Coins.GetInt("Cash") - price);
                        Grant(player, data, BOX + "|" + Convert.ToInt32(treasures[item]["Num"]) + "#");
                    }
                    break;
                case ReqOpenBox:
                    {
                        // A box holds a fragment of one of the treasure cues; the fourth of a cue
                        // gives the cue, and fragments of a cue complete already are not counted.
                        if (data.Coins.GetInt("Box") <= 0)
                        {
                            SendCoins(player, data);
                            break;
                        }
                        data.Coins.Set("Box", data.Coins.GetInt("Box") - 1);
                        int[] cues = MyRoomConfig.Ints(MyRoomConfig.Object("CuesShopConfigure")["TreasureTabID"]);
                        int cue = cues[UnityEngine.Random.Range(0, cues.Length)];
                        string key = cue.ToString(CultureInfo.InvariantCulture);
                        int frags = data.Frags.GetInt(key, 0);
                        if (frags < FragsPerCue) data.Frags.Set(key, frags + 1);
                        bool whole = frags == FragsPerCue - 1 && data.CueIndex(cue) < 0;
                        Grant(player, data, CUEFRAGMENT + "|" + cue + "#" + (whole ? CUE + "|" + cue + "#" : string.Empty));
                    }
                    break;
                case ReqAddTechPoint:
                    AddTechPoint(player, data, message.GetInt(0), message.GetInt(1));
                    break;
                case ReqSign:
                    {
                        // One sign-in a day; a second one gets the day already signed as its flag.
                        DateTime last = data.Coins.GetDateTime("SevenSignLasetTime", DateTime.MinValue);
                        if (last.Date == Now().Date)
                        {
                            player.Send(Reply(Rlt7DaysSign, false, last.ToString("yyyy-MM-dd", CultureInfo.InvariantCulture)));
                            break;
                        }
                        Signed(data);
                        player.Send(Reply(Rlt7DaysSign, true, string.Empty));
                    }
                    break;
                case ReqGetActivitySevenSignReward:
                    if (data.Coins.GetDateTime("SevenSignLasetTime", DateTime.MinValue).Date == Now().Date) break;
                    Signed(data);
                    Grant(player, data, message.GetString(0));
                    break;
                case ReqGetTurntableReward:
                    // The slot machine counts its win in itself; the client reads its assets again.
                    AddAssets(player, data, message.GetString(0));
                    SendCoins(player, data);
                    break;
                case ReqGetConditionActivityReward:
                    ConditionActivityReward(player, data, message.GetInt(0), message.GetInt(1));
                    break;
                case ReqActivityProgressInfo:
                    player.Send(Reply(RltActivityProgressInfo, ActivityProgress(player.ConnectUserId)));
                    break;
                case ReqPurchaseProduct:
                    player.Send(Reply(RltPurchaseProduct, NewOrder(id, message.GetString(1)), message.GetInt(0), message.GetString(1)));
                    break;
                case ReqDealOrder:
                    DealOrder(player, data, id, message.GetInt(0), message.GetString(2));
                    break;
                case ReqBindProfile:
                    BindProfile(player, data, id, message.GetString(0));
                    break;
                case ReqRankReward:
                    RankReward(player, data, id, message.GetInt(1), message.GetInt(2));
                    break;
                case ReqGetLifeTimeLimitCue:
                    {
                        DateTime now = Now();
                        data.AddCue(message.GetInt(0), now, message.GetInt(1));
                        player.Send(Reply(RltGetLifeTimeLimitCue, message.GetInt(0), message.GetInt(1), now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
                    }
                    break;
                case ReqBuyLifeTimeLimitCue:
                    BuyLifeTimeLimitCue(player, data, message.GetInt(0));
                    break;
                case ReqOthersAchievements:
                    // The ids of the achievements the other player has completed.
                    player.Send(Reply(RltOthersAchievements, Service.Current.AchievementsOf(message.GetString(0))
                        .Where(a => a.Completed).Select(a => (object)a.Id).ToArray()));
                    break;
                case ReqAddAchievementsProgress:
                    {
                        Achievement now = Service.Current.AchievementsOf(id).FirstOrDefault(a => a.Id == message.GetString(0));
                        if (now != null) AddAchievementProgress(player, data, id, now.Id, now.Progress + message.GetInt(1));
                    }
                    break;
                case ReqPlayWithAIStart:
                    PlayWithAIStart(player, data, message.GetInt(0), message.GetBoolean(1));
                    break;
                case SyncPlayWithAIResult:
                    PlayWithAIResult(player, data, message.GetString(0));
                    break;
                case SyncAllIsSleeping:
                    // The player's table is the only one in a game against the AI.
                    player.Send(Reply(RltAllIsSleeping));
                    break;
            }
        }

        static Message Reply(int type, params object[] values)
        {
            return new Message(type.ToString(CultureInfo.InvariantCulture), values);
        }

        static DateTime Now() { return DateTime.Now; }

        /// <summary>Tells the client that its coins or cash changed; it reads them again.</summary>
        internal static void SendCoins(Player player, MyRoomPlayer data)
        {
            player.Send(Reply(RltGetCoinsOrGems, data.Coins.GetLong("Coins"), data.Coins.GetInt("Cash")));
        }

        /// <summary>
        /// Free coins: one for every 10 minutes since the last ones, at most 48, times the VIP
        /// level's free coins factor.
        /// </summary>
        static void GetFreeCoins(Player player, MyRoomPlayer data)
        {
            DateTime last = data.Coins.GetDateTime("FreeTime", DateTime.MinValue);
            int minutes = (int)Math.Min(480, (Now() - last).TotalMinutes);
            int gold = minutes / 10;
            gold = (int)(gold * Convert.ToSingle(MyRoomConfig.Table("VIPConfigure")[VipLevel(data) - 1]["FreeGoldCoins"], CultureInfo.InvariantCulture));
            if (gold <= 0)
            {
                player.Send(Reply(RltGetFreeCoins, false));
                return;
            }
            data.Coins.Set("Coins", data.Coins.GetLong("Coins") + gold);
            data.Coins.Set("FreeTime", Now());
            player.Send(Reply(RltGetFreeCoins, true));
            SendCoins(player, data);
        }

        static void BuyCue(Player player, MyRoomPlayer data, int cueID)
        {
            Dictionary<string, object> cue = MyRoomConfig.Cue(cueID);
            if (cue == null || data.CueIndex(cueID) >= 0 || !data.Pay(Convert.ToInt64(cue["CostCoins"]), Convert.ToInt32(cue["CostCash"])))
            {
                player.Send(Reply(RltBuyCue, false, cueID));
                return;
            }
            data.AddCue(cueID, Now(), 0);
            player.Send(Reply(RltBuyCue, true, cueID));
            SendCoins(player, data);
        }

        /// <summary>The best offer: an expired time-limited cue for good, at half its price in cash.</summary>
        static void BuyLifeTimeLimitCue(Player player, MyRoomPlayer data, int cueID)
        {
            Dictionary<string, object> cue = MyRoomConfig.Cue(cueID);
            if (cue == null || !data.Pay(0, Convert.ToInt32(cue["CostCash"]) / 2))
            {
                player.Send(Reply(RltBuyLifeTimeLimitCue, -1, 0, string.Empty));
                return;
            }
            DateTime now = Now();
            data.AddCue(cueID, now, 0);
            player.Send(Reply(RltBuyLifeTimeLimitCue, cueID, 0, now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture)));
            SendCoins(player, data);
        }

        /// <summary>Recharging a worn cue costs its charge cost in coins and makes it new.</summary>
        static void ReChargeCue(Player player, MyRoomPlayer data, int index)
        {
            DatabaseArray cues = data.CueList();
            if (index < 0 || index >= cues.Count) return;
            DatabaseObject owned = cues.GetObject(index);
            Dictionary<string, object> cue = MyRoomConfig.Cue(owned.GetInt("Id"));
            if (cue == null || !data.Pay(Convert.ToInt64(cue["ChargeCost"]), 0))
            {
                SendCoins(player, data);
                return;
            }
            owned.Set("UsedTimes", 0);
            player.Send(Reply(RltReChargeCueSuccess, index));
            SendCoins(player, data);
        }

        /// <summary>Spends unspent technology points on a track, up to the points of its last step.</summary>
        static void AddTechPoint(Player player, MyRoomPlayer data, int index, int value)
        {
            if (index < 0 || index >= Tracks.Length || value <= 0 || data.Tech.GetInt("Last", 0) < value) return;
            string track = Tracks[index];
            int full = MyRoomConfig.Ints(MyRoomConfig.Table("TechnologyConfigure")[index]["NeedPoints"]).Last();
            int now = data.Tech.GetInt(track, 0);
            value = Math.Min(value, full - now);
            if (value <= 0) return;
            data.Tech.Set(track, now + value);
            data.Tech.Set("Max" + track, Math.Max(data.Tech.GetInt("Max" + track, 0), now + value));
            data.Tech.Set("Last", data.Tech.GetInt("Last", 0) - value);
            player.Send(Reply(RltAddTechPointSuccess, index, value));
        }

        /// <summary>
        /// A match against the computer in a room of the 8 ball, side pocket (the match room the
        /// player joined last was side pocket's) or snooker table: its entry fee is taken once (a
        /// reconnect announces the same match again).
        /// </summary>
        static void PlayWithAIStart(Player player, MyRoomPlayer data, int roomID, bool isSnooker)
        {
            Dictionary<string, DatabaseObject> games = Service.Current.Table("MyRoomAIGame");
            if (games.ContainsKey(player.ConnectUserId)) return;
            string last;
            bool side = !isSnooker && MatchRoom.LastRoomType.TryGetValue(player.ConnectUserId, out last) && last.StartsWith("N");
            Dictionary<string, object> room = MyRoomConfig.Table(isSnooker ? "SingleRoomConfigureSnooker" : side ? "SingleRoomConfigure9Ball" : "SingleRoomConfigure8Ball")
                .FirstOrDefault(r => ((string)r["RoomType"]).Substring(7) == roomID.ToString(CultureInfo.InvariantCulture));
            if (room == null) return;
            int fee = Convert.ToInt32(room["Entryfee"]);
            if (!data.Pay(fee, 0)) return;
            games[player.ConnectUserId] = new DatabaseObject().Set("Entryfee", fee);
            SendCoins(player, data);
        }

        /// <summary>
        /// The end of a match against the computer: it counts in the player's record, and a win
        /// pays the prize of a match against a player and counts in the weekly winnings.
        /// </summary>
        static void PlayWithAIResult(Player player, MyRoomPlayer data, string winnerID)
        {
            bool won = winnerID == player.ConnectUserId;
            data.Contest.Set("TotalGames", data.Contest.GetInt("TotalGames", 0) + 1);
            data.Contest.Set("WinGames", data.Contest.GetInt("WinGames", 0) + (won ? 1 : 0));
            data.Contest.Set("WinStreak", won ? data.Contest.GetInt("WinStreak", 0) + 1 : 0);
            Dictionary<string, DatabaseObject> games = Service.Current.Table("MyRoomAIGame");
            DatabaseObject game;
            if (!games.TryGetValue(player.ConnectUserId, out game)) return;
            games.Remove(player.ConnectUserId);
            long prize = won ? MatchRoom.Prize(game.GetInt("Entryfee")) : 0;
            data.Coins.Set("Coins", data.Coins.GetLong("Coins") + prize);
            if (won) MatchRoom.CountWinnings(player.ConnectUserId, prize);
            MatchFinished(player, data, won, prize);
            SendCoins(player, data);
        }

        /// <summary>
        /// A finished match, as the end screen waits for it: the match's experience and the coins
        /// won (RltGameFinishedResult), the stored experience, gained times the VIP level's
        /// experience bonus as the end screen counts it, and the level it reaches by
        /// MathHelper.GetExpByLevel (RltExpChanged), then each level reached with its rewards
        /// (RltLevelUp). The match counts for "fledging" and as a use of the cue played with.
        /// </summary>
        internal static void MatchFinished(Player player, MyRoomPlayer data, bool won, long coins)
        {
            int exp = won ? WinExp : LossExp;
            float bonus = Convert.ToSingle(MyRoomConfig.Table("VIPConfigure")[VipLevel(data) - 1]["ExpBonus"], CultureInfo.InvariantCulture);
            long total = data.User.GetLong("Exp", 0) + (long)(exp * bonus + 0.5f);
            int level = data.User.GetInt("Level", 1);
            player.Send(Reply(RltGameFinishedResult, false, (long)exp));
            player.Send(Reply(RltGameFinishedResult, true, coins));
            data.User.Set("Exp", total);
            int reached = level;
            while (total >= ExpByLevel(reached)) reached++;
            data.User.Set("Level", reached);
            player.Send(Reply(RltExpChanged, total, reached));
            for (int l = level + 1; l <= reached; l++)
            {
                // The rewards of a level (the client's code gives no table of them): a cash,
                // a technology point, a VIP point and 100 coins a level.
                int cash = 1, skillPoint = 1, vipPoint = 1, levelCoins = 100 * l;
                data.Coins.Set("Cash", data.Coins.GetInt("Cash") + cash).Set("Coins", data.Coins.GetLong("Coins") + levelCoins);
                data.Tech.Set("Last", data.Tech.GetInt("Last", 0) + skillPoint);
                player.Send(Reply(RltLevelUp, l, cash, skillPoint, vipPoint, levelCoins));
                AddVip(player, data, vipPoint);
            }
            if (reached > level) CountActivities(player.ConnectUserId, 2, count => reached);
            AddAchievementProgress(player, data, MyRoomPlayer.ServerIDOf(player.ConnectUserId), "fledging", 1);
            int cue = data.CueIndex(data.User.GetInt("UsingCue", 400));
            if (cue >= 0) data.CueList().GetObject(cue).Set("UsedTimes", data.CueList().GetObject(cue).GetInt("UsedTimes", 0) + 1);
        }

        /// <summary>The experience a player has in all on reaching the level after this one, as MathHelper counts it.</summary>
        static long ExpByLevel(int level)
        {
            return level <= 0 ? 0 : 50L * level * (level + 1);
        }

        /// <summary>The VIP level from 1 up for the player's VIP points, as MathHelper counts it.</summary>
        static int VipLevel(MyRoomPlayer data)
        {
            return Math.Max(1, MyRoomConfig.Table("VIPConfigure").Count(v => data.User.GetInt("Vip", 0) >= Convert.ToInt32(v["NeedPoint"])));
        }

        /// <summary>Adds VIP points; a VIP level reached is told (RltVipLevelUp), and the client reloads the player.</summary>
        static void AddVip(Player player, MyRoomPlayer data, int points)
        {
            int before = VipLevel(data);
            data.User.Set("Vip", data.User.GetInt("Vip", 0) + points);
            if (VipLevel(data) > before) player.Send(Reply(RltVipLevelUp, VipLevel(data)));
        }

        /// <summary>
        /// Sets the player's progress on an achievement; reaching it is told (RltAchieveAchievements)
        /// and gives the VIP points of its description ("text&amp;points&amp;...").
        /// </summary>
        static void AddAchievementProgress(Player player, MyRoomPlayer data, string serverID, string achievement, int progress)
        {
            Achievement now = Service.Current.AchievementsOf(serverID).FirstOrDefault(a => a.Id == achievement);
            if (now == null || now.Completed || !Service.Current.SetProgress(serverID, achievement, progress).Completed) return;
            player.Send(Reply(RltAchieveAchievements, achievement));
            AddVip(player, data, int.Parse(now.Description.Split('&')[1], CultureInfo.InvariantCulture));
        }

        /// <summary>
        /// The reward of the player's rank last week in the world (rank type 0) or the country
        /// ranking (MatchRoom's "WorldRank" and "CountryRank"): the entry of that rank in the
        /// server's "RankReward" list, once a week for each ranking; a player not ranked gets none.
        /// </summary>
        static void RankReward(Player player, MyRoomPlayer data, string serverID, int lastWeek, int rankType)
        {
            string field = rankType == 0 ? "GotWeek" : "GotCountryWeek";
            string key = (rankType == 0 ? string.Empty : data.User.GetString("Country", string.Empty) + "_") + lastWeek.ToString(CultureInfo.InvariantCulture);
            DatabaseObject ranks, rewards;
            Service.Current.Table(rankType == 0 ? "WorldRank" : "CountryRank").TryGetValue(key, out ranks);
            Service.Current.Table("RankReward").TryGetValue(rankType == 0 ? "World" : "Country", out rewards);
            DatabaseArray list = ranks == null ? null : ranks.GetArray("List");
            DatabaseArray entries = rewards == null ? null : rewards.GetArray("List");
            int rank = -1;
            for (int i = 0; list != null && i < list.Count; i++)
                if (list.GetString(i) == serverID) rank = i;
            bool got = data.User.GetInt(field, 0) != lastWeek + 1 && rank >= 0 && entries != null && rank < entries.Count;
            if (got) data.User.Set(field, lastWeek + 1);
            player.Send(Reply(RltRankReward, got, rankType));
            if (got) Grant(player, data, entries.GetString(rank));
        }

        /// <summary>A sign-in: the count of the week goes on, and starts again on a Monday.</summary>
        static void Signed(MyRoomPlayer data)
        {
            DateTime now = Now();
            data.Coins.Set("SevenSignLasetTime", now);
            data.Coins.Set("SevenSignCount", now.DayOfWeek == DayOfWeek.Monday ? 1 : data.Coins.GetInt("SevenSignCount", 0) + 1);
        }

        /// <summary>The player's count and rewards taken in each activity on offer, "id|count|mark#".</summary>
        static string ActivityProgress(string serverID)
        {
            DatabaseObject current, progress;
            if (!Service.Current.Table("Activities").TryGetValue("current", out current)) return string.Empty;
            Service.Current.Table("ActivityProgress").TryGetValue(serverID, out progress);
            DatabaseArray list = current.GetArray("List");
            string info = string.Empty;
            for (int i = 0; list != null && i < list.Count; i++)
            {
                if (list.GetObject(i) == null) continue;
                string id = list.GetObject(i).GetInt("Id", 0).ToString(CultureInfo.InvariantCulture);
                DatabaseObject mine = progress == null ? null : progress.GetObject(id);
                info += id + "|" + (mine == null ? 0 : mine.GetLong("Count", 0)) + "|" + (mine == null ? 0 : mine.GetInt("Mark", 0)) + "#";
            }
            return info;
        }

        /// <summary>
        /// The reward at index of a condition activity (BigDB "Activities"/"current"): once the
        /// player's count there reaches the index's condition value, and once only (bit index of
        /// the player's Mark in "ActivityProgress").
        /// </summary>
        static void ConditionActivityReward(Player player, MyRoomPlayer data, int id, int index)
        {
            DatabaseObject current;
            if (!Service.Current.Table("Activities").TryGetValue("current", out current)) return;
            DatabaseArray list = current.GetArray("List");
            DatabaseObject activity = null;
            for (int i = 0; list != null && i < list.Count; i++)
                if (list.GetObject(i) != null && list.GetObject(i).GetInt("Id", -1) == id) activity = list.GetObject(i);
            DatabaseArray values = activity == null ? null : activity.GetArray("ConditionValue");
            DatabaseArray assets = activity == null ? null : activity.GetArray("Assets");
            if (values == null || assets == null || index < 0 || index >= values.Count || index >= assets.Count) return;
            DatabaseObject mine = ActivityCount(player.ConnectUserId, id);
            int mark = mine.GetInt("Mark", 0);
            if ((mark & (1 << index)) != 0 || mine.GetLong("Count", 0) < values.GetInt(index)) return;
            mine.Set("Mark", mark | (1 << index));
            // The client's activities learn the reward is taken before its coins arrive.
            player.Send(Reply(RltActivityProgressInfo, ActivityProgress(player.ConnectUserId)));
            Grant(player, data, assets.GetString(index));
        }

        /// <summary>The player's count and rewards taken in an activity ("ActivityProgress"), made when there are none.</summary>
        static DatabaseObject ActivityCount(string key, int id)
        {
            Dictionary<string, DatabaseObject> rows = Service.Current.Table("ActivityProgress");
            DatabaseObject progress;
            if (!rows.TryGetValue(key, out progress))
                rows[key] = progress = new DatabaseObject { Table = "ActivityProgress", Key = key };
            DatabaseObject mine = progress.GetObject(id.ToString(CultureInfo.InvariantCulture));
            if (mine == null)
            {
                mine = new DatabaseObject().Set("Count", 0L).Set("Mark", 0);
                progress.Set(id.ToString(CultureInfo.InvariantCulture), mine);
            }
            return mine;
        }

        /// <summary>
        /// Moves the player's count in each condition activity on offer of the condition type, as
        /// the activities screen tells them: 2 counts the level, 0 and 1 the cash bought.
        /// </summary>
        static void CountActivities(string key, int conditionType, Func<long, long> count)
        {
            DatabaseObject current;
            if (!Service.Current.Table("Activities").TryGetValue("current", out current)) return;
            DatabaseArray list = current.GetArray("List");
            for (int i = 0; list != null && i < list.Count; i++)
            {
                DatabaseObject activity = list.GetObject(i);
                if (activity == null || !activity.Contains("ConditionValue")) continue;
                int type = activity.GetInt("ConditionType", 0);
                if (type != conditionType && (conditionType != 1 || type != 0)) continue;
                DatabaseObject mine = ActivityCount(key, activity.GetInt("Id", 0));
                mine.Set("Count", count(mine.GetLong("Count", 0)));
            }
        }

        /// <summary>
        /// Binds the profile to the Facebook account the player logged in with: that account then
        /// logs in to this profile, which earns the 5 cash the client shows for it. An account
        /// that has a profile of its own already is not bound.
        /// </summary>
        static void BindProfile(Player player, MyRoomPlayer data, string serverID, string uid)
        {
            // The client names the account as a simple user, "simple" and the user id.
            string account = uid != null && uid.StartsWith("simple", StringComparison.Ordinal) ? uid.Substring(6) : uid;
            if (string.IsNullOrEmpty(account) || MyRoomPlayer.ServerIDOf(account) == serverID)
            {
                player.Send(Reply(RltBindProfile, !string.IsNullOrEmpty(account)));
                return;
            }
            if (Service.Current.Table("UserBase").ContainsKey(account) || MyRoomPlayer.ServerIDOf(account) != account)
            {
                player.Send(Reply(RltBindProfile, false));
                return;
            }
            MyRoomPlayer.Bind(account, serverID);
            data.User.Set("Fb", true);
            data.Coins.Set("Cash", data.Coins.GetInt("Cash") + 5);
            player.Send(Reply(RltBindProfile, true));
            SendCoins(player, data);
        }

        /// <summary>An order of the product for the player, kept in "PurchaseOrder" unprocessed until it is paid.</summary>
        static int NewOrder(string serverID, string productID)
        {
            Dictionary<string, DatabaseObject> orders = Service.Current.Table("PurchaseOrder");
            int order = orders.Count + 1;
            string key = order.ToString(CultureInfo.InvariantCulture);
            orders[key] = new DatabaseObject { Table = "PurchaseOrder", Key = key }
                .Set("ServerID", serverID).Set("ProductID", productID).Set("state", UNPROCESSED);
            return order;
        }

        /// <summary>
        /// A paid order of the player's, dealt once: the product's coins, cash or gift pack, and its
        /// VIP points; the order is then processed and the client told its id.
        /// </summary>
        static void DealOrder(Player player, MyRoomPlayer data, string serverID, int orderID, string productID)
        {
            DatabaseObject order;
            if (!Service.Current.Table("PurchaseOrder").TryGetValue(orderID.ToString(CultureInfo.InvariantCulture), out order)
                || order.GetString("ServerID") != serverID || order.GetString("ProductID") != productID || order.GetInt("state") != UNPROCESSED) return;
            string assets = null;
            foreach (Dictionary<string, object> p in MyRoomConfig.Table("CoinsShopConfigure"))
                if ((string)p["ProductID"] == productID) assets = COINS + "|" + p["DefaultCoin"] + "#" + VIP + "|" + p["VIP_Exp"] + "#";
            foreach (Dictionary<string, object> p in MyRoomConfig.Table("CashShopConfigure"))
                if ((string)p["ProductID"] == productID)
                {
                    assets = CASH + "|" + p["DefaultCash"] + "#" + VIP + "|" + p["VIP_Exp"] + "#";
                    CountActivities(player.ConnectUserId, 1, count => count + Convert.ToInt64(p["DefaultCash"]));
                }
            foreach (Dictionary<string, object> p in MyRoomConfig.Table("ActivityGiftConfigure"))
                if ((string)p["ProdctId"] == productID) assets = (string)p["Asset"];
            if (assets == null) return;
            order.Set("state", PROCESSED);
            data.User.Set("PurchasedUser", true);
            player.Send(Reply(RltDealOrder, orderID));
            Grant(player, data, assets);
        }

        /// <summary>Adds a reward "type|value#..." to the player's data and sends it as RltGotAssets.</summary>
        static void Grant(Player player, MyRoomPlayer data, string assets)
        {
            AddAssets(player, data, assets);
            player.Send(Reply(RltGotAssets, assets ?? string.Empty));
        }

        /// <summary>Adds a reward "type|value#..." to the player's data.</summary>
        static void AddAssets(Player player, MyRoomPlayer data, string assets)
        {
            foreach (string entry in (assets ?? string.Empty).Split('#'))
            {
                string[] parts = entry.Split('|');
                if (parts.Length < 2) continue;
                int type, value;
                if (!int.TryParse(parts[0], out type) || !int.TryParse(parts[1], out value)) continue;
                switch (type)
                {
                    case COINS: data.Coins.Set("Coins", data.Coins.GetLong("Coins") + value); break;
                    case CASH: data.Coins.Set("Cash", data.Coins.GetInt("Cash") + value); break;
                    case BOX: data.Coins.Set("Box", data.Coins.GetInt("Box") + value); break;
                    case VIP: AddVip(player, data, value); break;
                    case TECH: data.Tech.Set("Last", data.Tech.GetInt("Last", 0) + value); break;
                    case EXP: data.User.Set("Exp", data.User.GetInt("Exp", 0) + value); break;
                    case CUE: if (data.CueIndex(value) < 0) data.AddCue(value, Now(), 0); break;
                }
            }
        }
    }
}
