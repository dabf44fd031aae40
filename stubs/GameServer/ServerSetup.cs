// Stand-in for the game's server-side setup as the PlayerIO service holds it when it starts: the
// game's achievements, and the BigDB tables that the server keeps and no player writes (the slot
// machine's weights, the activities on offer, the videos, the lucky turntable, the ads and the
// weekly ranks' rewards). Texts are language indices of the client's language table.
using System;
using PlayerIOClient;

namespace GameServer
{
    internal static class ServerSetup
    {
        /// <summary>Fills a new service with the game's setup.</summary>
        public static void Start(Service service)
        {
            DefineAchievements(service);
            Keep(service, "MixConfigure", "slot", SlotWeights());
            Keep(service, "Activities", "current", new DatabaseObject().Set("List", Activities(DateTime.Now)));
            Keep(service, "Videos", "current", new DatabaseObject().Set("List", Videos()));
            Keep(service, "Turntable", "current", new DatabaseObject().Set("List", Array(
                "1|500|2500#", "0|1|1500#", "1|1000|2000#", "2|5|1000#", "1|2000|1200#", "3|1|800#", "1|5000|700#", "2|20|300#")));
            Keep(service, "Ads", "current", new DatabaseObject().Set("List", Array(
                Ad("https://ads.example/gift-packs.png", "PopUpActivityUI#2"),
                Ad("https://ads.example/diamonds.png", "ShopUI#2"),
                Ad("https://ads.example/chests.png", "ShopUI#1"),
                Ad("https://ads.example/turntable.png", "LuckyBigTurntable#0"))));
            Keep(service, "RankReward", "World", new DatabaseObject().Set("List", Array(
                "1|1000000#2|500#", "1|500000#2|300#", "1|300000#2|200#", "1|200000#2|100#", "1|150000#2|50#",
                "1|100000#", "1|80000#", "1|60000#", "1|40000#", "1|20000#")));
            Keep(service, "RankReward", "Country", new DatabaseObject().Set("List", Array(
                "1|100000#2|50#", "1|50000#2|30#", "1|30000#2|20#", "1|20000#", "1|10000#")));
        }

        /// <summary>
        /// The ids of the client's achievement table. Title: the name's language index;
        /// description: its language index, the VIP points it gives, then the goal the text shows.
        /// The match achievements count one won match each (RltSingleGameResult).
        /// </summary>
        static void DefineAchievements(Service service)
        {
            service.DefineAchievement("fledging", "1100", "1101&1", 1);
            service.DefineAchievement("carefulgame", "1102", "1103&2&10", 10);
            service.DefineAchievement("powergame", "1104", "1105&2&10", 10);
            service.DefineAchievement("cushionblack", "1106", "1107&3&5", 5);
        }

        /// <summary>
        /// The slot machine's weights of its 12 outcomes (the odds of the client's slot table, the
        /// last one a loss), out of 10000: "1" the normal table, "2" the tight one for a player who
        /// wins much, "3" the generous one for a new or losing player, "4" to "6" the same three
        /// while the jackpot pool is due, with more weight on the two jackpot outcomes.
        /// </summary>
        static DatabaseObject SlotWeights()
        {
            return new DatabaseObject()
                .Set("1", Array(2, 4, 10, 20, 40, 60, 100, 150, 300, 600, 1500, 7214))
                .Set("2", Array(1, 2, 5, 10, 25, 40, 70, 100, 200, 500, 1200, 7847))
                .Set("3", Array(3, 6, 20, 40, 60, 90, 150, 200, 400, 800, 2000, 6231))
                .Set("4", Array(20, 40, 10, 20, 40, 60, 100, 150, 300, 600, 1500, 7160))
                .Set("5", Array(10, 20, 5, 10, 25, 40, 70, 100, 200, 500, 1200, 7820))
                .Set("6", Array(30, 60, 20, 40, 60, 90, 150, 200, 400, 800, 2000, 6150));
        }

        /// <summary>
        /// One activity of each kind the activities screen shows: the seven-day sign-in, the gift
        /// packs of the client's gift table, a page that opens the shop's chests, a notice of the
        /// weekly ranking, rewards for levels reached and rewards for diamonds bought.
        /// </summary>
        static DatabaseArray Activities(DateTime now)
        {
            DateTime start = now.Date.AddDays(-1), close = now.Date.AddDays(14);
            return Array(
                new DatabaseObject().Set("Id", 0).Set("Type", 0).Set("Name", 1110),
                Limited(1, 1, 1111, 1112, start, close)
                    .Set("Assets", Array("1|50000#2|50#", "1|150000#2|150#4|3#", "1|500000#2|500#4|10#"))
                    .Set("Icons", Array("GiftPack1", "GiftPack2", "GiftPack3")),
                Limited(2, 2, 1113, 1114, start, close).Set("Texture", "ActivityChests").Set("ButtonOpenUIName", "ShopUI"),
                Limited(3, 3, 1115, 1116, start, close).Set("Texture", "ActivityRanking"),
                Limited(4, 4, 1117, 1118, start, close).Set("Des2", 1119).Set("ConditionType", 2)
                    .Set("ConditionValue", Array(5, 10, 20)).Set("Assets", Array("1|5000#", "1|20000#2|20#", "1|50000#4|2#")),
                Limited(5, 5, 1120, 1121, start, close).Set("Des2", 1122).Set("ConditionType", 1)
                    .Set("ConditionValue", Array(100, 500, 1500)).Set("Assets", Array("1|10000#", "1|50000#4|1#", "1|150000#4|3#")));
        }

        static DatabaseObject Limited(int id, int type, int name, int des, DateTime start, DateTime close)
        {
            return new DatabaseObject().Set("Id", id).Set("Type", type).Set("Name", name).Set("Des", des)
                .Set("StartTime", start).Set("CloseTime", close);
        }

        static DatabaseArray Videos()
        {
            return Array(
                Video("break-basics", 1830L),
                Video("eight-ball-position", 960L),
                Video("snooker-safety", 412L));
        }

        static DatabaseObject Video(string id, long views)
        {
            return new DatabaseObject().Set("Id", id).Set("Url", "https://videos.example/" + id)
                .Set("ImageUrl", "https://videos.example/" + id + ".png").Set("ViewCount", views);
        }

        static DatabaseObject Ad(string imageUrl, string openUI)
        {
            return new DatabaseObject().Set("ImageUrl", imageUrl).Set("OpenUI", openUI);
        }

        static DatabaseArray Array(params object[] values)
        {
            DatabaseArray array = new DatabaseArray();
            foreach (object value in values) array.Add(value);
            return array;
        }

        static void Keep(Service service, string table, string key, DatabaseObject data)
        {
            data.Table = table;
            data.Key = key;
            service.Table(table)[key] = data;
        }
    }
}
