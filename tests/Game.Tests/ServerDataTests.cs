using System.Collections.Generic;
using System.Linq;
using PlayerIOClient;
using Xunit;

namespace Game.Tests
{
    /// <summary>What the lobby shows of the game server's own setup, with nothing stored by the test.</summary>
    public class ServerDataTests
    {
        static void LogIn(GameRun run)
        {
            run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
            Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
        }

        static string Screen(GameRun run)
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
                Assert.Equal("0", ui.CurrNum.text);
                Assert.Equal("/4", ui.MaxNum.text);
                AchievementItemComponentUI first = UIManager.Instance.GetComponentUI("AchievementItemComponentUI", 0) as AchievementItemComponentUI;
                Assert.Equal("fledging", first.id);
                Assert.Equal("0/1", first.progressValue.text);

                // The second category: the three match achievements.
                (UIManager.Instance.GetComponentUI("AchievementMenuComponentUI", 1) as AchievementMenuComponentUI).OnPressHandler();
                run.Do("wait 1");
                string screen = Screen(run);
                Assert.Contains("\"Careful Player\"", screen);
                Assert.Contains("\"Win 10 games without a foul.\"", screen);
                Assert.Contains("\"Cushion Black\"", screen);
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
                Assert.Equal(new[] { 0, 1, 2, 3, 4, 5 }, ui.ListScript.ConvertAll(item => item.id).ToArray());
                string screen = Screen(run);
                foreach (string name in new[] { "Daily Sign-in", "Gift Packs", "Lucky Chests", "Weekly Ranking", "Level Rewards", "Diamond Bonus" })
                    Assert.Contains("\"" + name + "\"", screen);

                // The level rewards: a new player has reached none of the levels yet.
                ui.ListScript[4].onPressHandler();
                run.Do("wait 1");
                ActivityAccumulateComponentUI first = UIManager.Instance.GetComponentUI("ActivityAccumulateComponentUI", 0) as ActivityAccumulateComponentUI;
                Assert.False(first.RewardBtn.isEnabled);
                Assert.Equal("5", first.LevelLabel.text);
            }
        }

        [Fact]
        public void AnOnlineMatchWonPutsTheWinnerOnThisWeeksRanking()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run);
                string me = PlayerDataManager.Instance.currRoledata.serverID;

                // Another player, Ann, who has a profile.
                Client ann = null;
                PlayerIO.Connect("ann", "ann", delegate (Client c)
                {
                    ann = c;
                    ann.BigDB.CreateObject("UserBase", "ann", new DatabaseObject().Set("NickName", "Ann").Set("IconUrl", "")
                        .Set("Country", "").Set("Level", 3), null);
                }, null);
                run.Do("wait 0.2");

                // The player enters the first 8 ball room; Ann finds the room and joins.
                TutorialLogicHelper.Instance.IsTutorial = false;
                DataManager.Instance.GameType = GameType.SingleOnline8Ball;
                NewGameManager.Instance.SingleRoomIndex = 0;
                ClientServer.Instance.RoomID = 0;
                UIManager.Instance.CreateUI("RoleMatchingUI");
                run.Do("wait 2");
                Connection annRoom = null;
                ann.Multiplayer.ListRooms("ESingle0", null, 0, 0, delegate (RoomInfo[] rooms)
                {
                    ann.Multiplayer.JoinRoom(rooms.Single().Id, null, delegate (Connection c) { annRoom = c; }, null);
                }, null);
                run.Do("wait 1");
                Assert.NotNull(annRoom);
                annRoom.Send("23");
                run.Do("wait 10");
                Assert.Equal("PhysicsTest", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.False(NewGameManager.Instance.PlayWithAI);

                // Ann gives up: the player wins both entry fees.
                annRoom.Send("19");
                run.Do("wait 5");
                Assert.Equal(me, DataManager.Instance.winnerID);
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));

                // Back in the lobby scene, the ranking opens as its button opens it.
                run.Do("press BattleEndUI.OnPressBackHandler", "wait 8");
                Assert.Equal("GameStart", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                UIManager.Instance.CreateUI("PopUpRankingListUI");
                run.Do("wait 2");
                PopUpRankingListUI ui = UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI;
                Assert.Equal(0, ui.ThisWorldRank);
                RankComponentUI top = UIManager.Instance.GetComponentUI("RankComponentUI", 0) as RankComponentUI;
                Assert.Equal("Guest", top.RoleName.text);
                Assert.Equal(MathHelper.Instance.SetCoinsShow(2 * JsonManager.Instance.singleRoomConfigure8Ball[0].Entryfee), top.WinningsLabel.text);
                Assert.Equal(me, Assert.Single(WorldRankManager.Instance.GetThisWeekWorldRankData).Key);
            }
        }
    }
}
