/*
 * Checks lobby screens that show setup owned by the game server: achievements, activities and the
 * weekly rankings, with no data stored by the test beyond what each case writes. It also holds
 * helpers that other test classes call. These cover guest login, dumping the screen as text, and
 * reading or replacing BigDB objects through a separate "server" connection. A further helper
 * plays a whole online match against a second client. Helpers that go through PlayerIO callbacks
 * depend on a wait on the run afterwards, because the callbacks complete only while the game is
 * running.
 */
using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>What the lobby shows of the game server's own setup, with nothing stored by the test.</summary>
    public class ServerDataTests
    {
        /// <summary>
        /// Waits a second for the login screen, presses guest, and allows five seconds. Asserting
        /// the state here makes every caller fail at login instead of at some later step.
        /// </summary>
        internal static void LogIn(GameRun run)
        {
            run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
            Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
        }

        /// <summary>
        /// Runs the "screen" command and returns the run's Output as text, so tests can search it
        /// for quoted labels and UI paths.
        /// </summary>
        internal static string Screen(GameRun run)
        {
            run.Do("screen");
            return run.Output.ToString();
        }

        [Fact]
        public void TheAchievementsScreenListsTheGamesAchievements()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                run.Do("press MainLeftTopUI.OnPressRoleInfoHandler", "wait 2", "press PlayerProfileUI.OnPressAchievementHandler", "wait 2");

                PopUpAchievementUI ui = UIManager.Instance.GetUI("PopUpAchievementUI") as PopUpAchievementUI;
                Assert.NotNull(ui);
                // A new guest has completed none of the four achievements of the first category.
                Assert.Equal("0", ui.CurrNum.text);
                Assert.Equal("/4", ui.MaxNum.text);
                // Slot 0 of the first category is "fledging", which needs one completion.
                AchievementItemComponentUI first = UIManager.Instance.GetComponentUI("AchievementItemComponentUI", 0) as AchievementItemComponentUI;
                Assert.Equal("fledging", first.id);
                Assert.Equal("0/1", first.progressValue.text);

                // The second category: the three match achievements.
                (UIManager.Instance.GetComponentUI("AchievementMenuComponentUI", 1) as AchievementMenuComponentUI).OnPressHandler();
                // The category is switched by calling its handler directly, not through run.Do, so
                // the wait is still needed to rebuild the list before the dump.
                run.Do("wait 1");
                string screen = Screen(run);
                Assert.Contains("\"Careful Player\"", screen);
                Assert.Contains("\"Win 10 games without a foul.\"", screen);
                Assert.Contains("\"Cushion Black\"", screen);
                // After the switch, slot 0 holds "carefulgame": it needs ten wins and is worth 2
                // VIP points.
                AchievementItemComponentUI careful = UIManager.Instance.GetComponentUI("AchievementItemComponentUI", 0) as AchievementItemComponentUI;
                Assert.Equal("carefulgame", careful.id);
                Assert.Equal("0/10", careful.progressValue.text);
                Assert.Equal("2", careful.VipPoint.text);
            }
        }

        [Fact]
        public void TheActivitiesScreenShowsTheActivitiesOnOffer()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressActivityPanel", "wait 2");

                PopUpActivityUI ui = UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI;
                Assert.NotNull(ui);
                // The six activities, in id order. The press below depends on this order, since
                // index 4 is the level rewards.
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, ui.ListScript.ConvertAll(item => item.id).ToArray());
                string screen = Screen(run);
                foreach (string name in new[] { "Daily Sign-in", "Gift Packs", "Lucky Chests", "Weekly Ranking", "Level Rewards", "Diamond Bonus" })
                    Assert.Contains("\"" + name + "\"", screen);

                // The level rewards: a new player has reached none of the levels yet.
                ui.ListScript[4].onPressHandler();
                run.Do("wait 1");
                // The first level reward needs level 5, so its button is disabled for a level-1
                // guest.
                ActivityAccumulateComponentUI first = UIManager.Instance.GetComponentUI("ActivityAccumulateComponentUI", 0) as ActivityAccumulateComponentUI;
                Assert.False(first.RewardBtn.isEnabled);
                Assert.Equal("5", first.LevelLabel.text);
            }
        }

        /// <summary>The service's copy of a stored object, as another client of the service loads it.</summary>
        internal static DatabaseObject Stored(GameRun run, string table, string key)
        {
            // Connects as the "server" user and loads the object into found. If the load has not
            // completed within the 0.2-second wait, null is returned.
            DatabaseObject found = null;
            PlayerIO.Connect("server", "server", delegate (Client server)
            {
                server.BigDB.Load(table, key, delegate (DatabaseObject o) { found = o; }, null);
            }, null);
            run.Do("wait 0.2");
            return found;
        }

        /// <summary>Stores a player's profile as the service keeps it.</summary>
        internal static void Profile(GameRun run, string key, DatabaseObject user)
        {
            PlayerIO.Connect("server", "server", delegate (Client server)
            {
                // Creates the object only after the delete has completed, so the new profile
                // replaces any old one whole rather than adding its fields to it.
                server.BigDB.DeleteKeys("UserBase", new[] { key }, delegate { server.BigDB.CreateObject("UserBase", key, user, null); });
            }, null);
            run.Do("wait 0.2");
        }

        /// <summary>
        /// Week1 and Winnings1 form the current-week slot. The ranking test below expects the
        /// server to move an older week into Week2 and Winnings2 when a new win is added.
        /// </summary>
        static DatabaseObject User(string name, string country, int level, int week, long winnings)
        {
            return new DatabaseObject().Set("NickName", name).Set("IconUrl", "").Set("Country", country).Set("Level", level)
                .Set("Week1", week).Set("Winnings1", winnings);
        }

        /// <summary>
        /// The player enters the first 8 ball room of the single match list; Ann, another player,
        /// finds the room and joins, starts the game, then gives up: the player wins.
        /// </summary>
        internal static void WinAnOnlineMatchAgainstAnn(GameRun run)
        {
            // The second client is set by its callback, and it is only used after the two-second
            // wait below.
            Client ann = null;
            PlayerIO.Connect("ann", "ann", delegate (Client c) { ann = c; }, null);
            // These values are set before RoleMatchingUI is created so that the matching screen
            // opens the first single 8-ball room, with no tutorial.
            TutorialLogicHelper.Instance.IsTutorial = false;
            DataManager.Instance.GameType = GameType.SingleOnline8Ball;
            NewGameManager.Instance.SingleRoomIndex = 0;
            ClientServer.Instance.RoomID = 0;
            UIManager.Instance.CreateUI("RoleMatchingUI");
            run.Do("wait 2");
            Connection annRoom = null;
            // Single() makes the helper fail unless exactly one room is listed, the player's own.
            ann.Multiplayer.ListRooms("ESingle0", null, 0, 0, delegate (RoomInfo[] rooms)
            {
                ann.Multiplayer.JoinRoom(rooms.Single().Id, null, delegate (Connection c) { annRoom = c; }, null);
            }, null);
            run.Do("wait 1");
            Assert.NotNull(annRoom);
            // ReqStartGame.
            annRoom.Send("23");
            // Thirty seconds covers the scene load. The scene name and PlayWithAI being false show
            // that a real opponent is at the table.
            run.Do("wait 30");
            Assert.Equal("PhysicsTest", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
            Assert.False(NewGameManager.Instance.PlayWithAI);
            // ReqExitGame.
            annRoom.Send("19");
            run.Do("wait 5");
            // The opponent leaves, so the player is the winner and the end screen opens.
            Assert.Equal(PlayerDataManager.Instance.currRoledata.serverID, DataManager.Instance.winnerID);
            Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
        }

        /// <summary>The ranking, opened over the end screen as the lobby's button opens it.</summary>
        static PopUpRankingListUI OpenTheRanking(GameRun run)
        {
            // The ranking is created directly while the end screen is still open.
            UIManager.Instance.CreateUI("PopUpRankingListUI");
            run.Do("wait 2");
            return UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI;
        }

        [Fact]
        public void AnOnlineMatchWonPutsTheWinnerOnThisWeeksRanking()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                string me = PlayerDataManager.Instance.currRoledata.serverID;
                Profile(run, "ann", User("Ann", "", 3, 0, 0));
                WinAnOnlineMatchAgainstAnn(run);

                PopUpRankingListUI ui = OpenTheRanking(run);
                // Index 0 means the player tops the world list. The winnings are the pot, twice
                // the first room's entry fee: a fee of 100 shows as 200.
                Assert.Equal(0, ui.ThisWorldRank);
                RankComponentUI top = UIManager.Instance.GetComponentUI("RankComponentUI", 0) as RankComponentUI;
                Assert.Equal("Guest", top.RoleName.text);
                Assert.Equal(MathHelper.Instance.SetCoinsShow(2 * JsonManager.Instance.singleRoomConfigure8Ball[0].Entryfee), top.WinningsLabel.text);
                // Only the player has winnings this week, because the second client's profile was
                // stored with week 0.
                Assert.Equal(me, Assert.Single(WorldRankManager.Instance.GetThisWeekWorldRankData).Key);
            }
        }

        [Fact]
        public void TheTenthWinWithoutAFoulReachesTheCarefulAchievementAndGivesItsVipPoints()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                // Nine careful wins before this one.
                PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqAddAchievementsProgress("carefulgame", 9));
                Profile(run, "ann", User("Ann", "", 3, 0, 0));
                WinAnOnlineMatchAgainstAnn(run);

                // Nine earlier careful wins plus this one make ten, which completes the
                // achievement, while an achievement not played stays at 0.
                Achievements achievements = DataManager.Instance.Client.Achievements;
                Assert.True(achievements.Get("carefulgame").Completed);
                Assert.Equal(0, achievements.Get("powergame").Progress);
                Assert.True(UIManager.Instance.ContainsUI("ReachedHintUI"));
                // Its 2 VIP points and the first match's "fledging" 1.
                Assert.Equal(3, PopUpAchievementUI.CurrVipPoint);
            }
        }

        [Fact]
        public void AWinAddsToThisWeeksWinningsAndRanksThePlayerInTheWorldAndTheCountry()
        {
            using (GameRun run = new GameRun())
            {
                // The guest's server id is its device's id. The player, of France, won 300 last
                // week; this week Ann, of France too, won 5000 and Cy, of Germany, 100.
                string me = "s" + UnityEngine.SystemInfo.deviceUniqueIdentifier;
                // Counts whole weeks since the fixed start day, plus one: 15 days later gives 15 /
                // 7 = 2, so week 3. The game's GetThisWeekNumber must agree with this, as asserted
                // below.
                int week = (int)((System.DateTime.Now - new System.DateTime(2001, 1, 1)).TotalDays / 7) + 1;
                // Last week's 300 sits in the current-week slot, so the win must move it to slot 2
                // instead of adding to it.
                Profile(run, me, User("Guest", "FR", 1, week - 1, 300));
                LogIn(run);
                Assert.Equal(me, PlayerDataManager.Instance.currRoledata.serverID);
                Assert.Equal(week, WorldRankManager.Instance.GetThisWeekNumber());
                Profile(run, "ann", User("Ann", "FR", 3, week, 5000));
                Profile(run, "cy", User("Cy", "DE", 2, week, 100));
                WinAnOnlineMatchAgainstAnn(run);

                // The stored winnings equal only this match's prize, because the earlier 300
                // belonged to last week.
                long prize = 2 * JsonManager.Instance.singleRoomConfigure8Ball[0].Entryfee;
                DatabaseObject mine = Stored(run, "UserBase", me);
                Assert.Equal(week, mine.GetInt("Week1"));
                Assert.Equal(prize, mine.GetLong("Winnings1"));
                Assert.Equal(week - 1, mine.GetInt("Week2"));
                Assert.Equal(300, mine.GetLong("Winnings2"));

                PopUpRankingListUI ui = OpenTheRanking(run);
                // The world list is ordered by this week's winnings: 5,000 above the prize above
                // 100. With a 100 fee the prize is 200, so the player is at index 1.
                Assert.Equal(new[] { "ann", me, "cy" }, WorldRankManager.Instance.GetThisWeekWorldRankData.ConvertAll(u => u.Key).ToArray());
                Assert.Equal(1, ui.ThisWorldRank);
                run.Do("press PopUpRankingListUI.OnPressCountryHandler", "wait 2");
                // The country list keeps only the FR entries, so the DE player is dropped and the
                // player stays second.
                Assert.Equal(new[] { "ann", me }, WorldRankManager.Instance.GetThisWeekCountryRankData.ConvertAll(u => u.Key).ToArray());
                Assert.Equal(1, ui.ThisCountryRank);
            }
        }
    }
}
