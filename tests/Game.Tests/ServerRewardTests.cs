/*
 * Checks what the game server grants the logged-in guest: experience and level-ups after an online
 * win, last week's rank reward, and wins from the turntable reached through an ad. Each test first
 * writes the server-side records it needs, such as the profile, the rank list or the ads, and only
 * then logs in or plays. It checks the in-memory player data, and where it matters the stored copy
 * too. Balances are read just before the action, so the expectations are differences from those
 * readings.
 */
using PlayerIOClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>What the game server grants: experience and levels, rank rewards, slot and turntable wins.</summary>
    public class ServerRewardTests
    {
        /// <summary>The guest's server id is its device's id.</summary>
        static string Me
        {
            // This matches the id the guest login produces, so profiles stored under it are the
            // ones the game loads.
            get { return "s" + UnityEngine.SystemInfo.deviceUniqueIdentifier; }
        }

        [Fact]
        public void AWinThatCrossesALevelOpensTheLevelUpAndAddsItsRewards()
        {
            using (GameRun run = new GameRun())
            {
                // 40 experience short of level 2.
                ServerDataTests.Profile(run, Me, new DatabaseObject().Set("NickName", "Guest").Set("Level", 1).Set("Exp", 60L));
                ServerDataTests.LogIn(run);
                // Balances are read after login, so any coins added at login do not disturb the
                // differences checked below.
                long coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                int cash = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash;
                ServerDataTests.Profile(run, "ann", new DatabaseObject().Set("NickName", "Ann").Set("Level", 3));
                ServerDataTests.WinAnOnlineMatchAgainstAnn(run);
                run.Do("wait 1");

                // The win gives 50 experience: 60 + 50 = 110, which reaches level 2 and opens the
                // level-up pop-up.
                Assert.Equal(50, BattleEndUI.Exp);
                Assert.Equal(110, PlayerDataManager.Instance.currRoledata.userbase.Exp);
                Assert.Equal(2, PlayerDataManager.Instance.currRoledata.userbase.Level);
                Assert.True(UIManager.Instance.ContainsUI("PopUpLevelUpUI"));
                Assert.Equal(2, PopUpLevelUpUI.Level);
                // The fee of 100 paid, the pot of 200 won and the level's 200 coins.
                long fee = JsonManager.Instance.singleRoomConfigure8Ball[0].Entryfee;
                // Net change −fee + 2 × fee + 200; with a fee of 100 that is +300. The level-up
                // also adds 1 cash.
                Assert.Equal(coins - fee + 2 * fee + 200, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                Assert.Equal(cash + 1, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
                // The stored tech record's Last field is expected to be 1 after the level-up.
                Assert.Equal(1, ServerDataTests.Stored(run, "PlayerTechAssets", Me).GetInt("Last"));
            }
        }

        [Fact]
        public void LastWeeksRankedPlayerClaimsTheRankRewardOnceAndAnUnrankedOneIsRefused()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                // A rank reward is claimed for last week, one less than the current week number.
                int lastWeek = WorldRankManager.Instance.GetThisWeekNumber() - 1;
                // Last week the player was second in the world, and in no country's ranking.
                PlayerIO.Connect("server", "server", delegate (Client server)
                {
                    server.BigDB.CreateObject("WorldRank", lastWeek.ToString(), new DatabaseObject().Set("List", new DatabaseArray().Add("ann").Add(Me)), null);
                }, null);
                // The wait inside Stored also lets the WorldRank object above finish saving before
                // any claim is sent.
                long coins = ServerDataTests.Stored(run, "PlayerCoinsAssets", Me).GetLong("Coins");

                for (int i = 0; i < 2; i++)
                {
                    // The same claim is sent twice; the coins rising by one reward only shows that
                    // the repeat is refused.
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqRankReward(1, lastWeek, 0);
                    run.Do("wait 3");
                }
                // This claim kind is expected to be refused: GotCountryWeek stays 0 because the
                // player is in no country list.
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqRankReward(0, lastWeek, 1);
                run.Do("wait 3");

                // GotWeek records the week in which the claim was made, which is lastWeek + 1.
                Assert.Equal(lastWeek + 1, PlayerDataManager.Instance.currRoledata.userbase.GotWeek);
                Assert.Equal(0, PlayerDataManager.Instance.currRoledata.userbase.GotCountryWeek);
                // The second entry of the world's rewards: 500,000 coins and 300 cash.
                Assert.Equal(coins + 500000, ServerDataTests.Stored(run, "PlayerCoinsAssets", Me).GetLong("Coins"));
                // The stored balance and the in-memory balance both rise by the reward once.
                Assert.Equal(coins + 500000, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }

        [Fact]
        public void TheTurntableOpensFromItsAdAndItsWinAddsOnce()
        {
            using (GameRun run = new GameRun())
            {
                // A player of level 10, and of the server's ads the turntable's.
                ServerDataTests.Profile(run, Me, new DatabaseObject().Set("NickName", "Guest").Set("Level", 10).Set("Exp", 5000L));
                PlayerIO.Connect("server", "server", delegate (Client server)
                {
                    // Keeps only the ads whose OpenUI starts with the turntable's prefix and saves
                    // the list, so the ad shown at login opens the turntable.
                    server.BigDB.Load("Ads", "current", delegate (DatabaseObject ads)
                    {
                        DatabaseArray list = ads.GetArray("List");
                        DatabaseArray turntable = new DatabaseArray();
                        for (int i = 0; i < list.Count; i++)
                            if (list.GetObject(i).GetString("OpenUI").StartsWith("LuckyBigTurntable#")) turntable.Add(list.GetObject(i));
                        ads.Set("List", turntable).Save();
                    });
                }, null);
                ServerDataTests.LogIn(run);
                // The ad pop-up opens on its own after login; its go button leads to the
                // turntable.
                run.Do("wait 2", "press PopUpAdsUI.OnPressGotoHandler", "wait 2");
                LuckyBigTurntable ui = UIManager.Instance.GetUI("LuckyBigTurntable") as LuckyBigTurntable;
                Assert.NotNull(ui);
                long coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                int cash = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash;

                run.Do("press LuckyBigTurntable.OnClick", "wait 8");

                // RewardIndex selects the won item. Type 1 adds to coins and type 2 to cash, so
                // the other balance must stay unchanged and the win must not be added twice.
                WrapItem won = ui.WrapItemsList[ui.RewardIndex];
                Assert.Equal(coins + (won.ItemType == 1 ? won.ItemNum : 0), PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                Assert.Equal(cash + (won.ItemType == 2 ? won.ItemNum : 0), PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
            }
        }

        [Fact]
        public void AnAdWithNoScreenToOpenShowsWithoutItsGoButton()
        {
            using (GameRun run = new GameRun())
            {
                // A player of level 10, and the server's one ad opens no screen.
                ServerDataTests.Profile(run, Me, new DatabaseObject().Set("NickName", "Guest").Set("Level", 10).Set("Exp", 5000L));
                // Replaces the current ads with a single ad whose OpenUI is empty.
                LobbyTests.ServerKeeps(run, "Ads", "current", new DatabaseObject().Set("List",
                    new DatabaseArray().Add(new DatabaseObject().Set("ImageUrl", "https://ads.example/news.png").Set("OpenUI", ""))));
                ServerDataTests.LogIn(run);
                run.Do("wait 2");

                PopUpAdsUI ui = UIManager.Instance.GetUI("PopUpAdsUI") as PopUpAdsUI;
                Assert.NotNull(ui);
                // With no screen to open, the go button is inactive.
                Assert.False(ui.GotoButton.activeSelf);
            }
        }
    }
}
