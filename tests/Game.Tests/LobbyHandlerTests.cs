/*
 * Drives the lobby screens through a GameRun that each test disposes at its end. Most tests seed
 * server records with LobbyTests.ServerKeeps, log in with LobbyTests.LogIn, send "press", "wait"
 * and "drag" commands through run.Do, and then read UI labels and the player data held by the
 * singleton managers. The shop and talent tests seed before logging in, so the records are in
 * place when the lobby opens. The ranking test logs in first and only then seeds another player's
 * records. Sure and Row are shared helpers: one confirms the warning dialog, the other fetches a
 * cue shop row.
 */
using PlayerIOClient;
using Xunit;

namespace Game.Tests
{
    public class LobbyHandlerTests
    {
        /// <summary>Sure on the dialog shown, which then closes.</summary>
        static void Sure(GameRun run)
        {
            // The buy presses in the shop test go through here. The one-second wait comes before
            // the caller reads any label, so the purchase has been applied when the labels are
            // checked.
            run.Do("press WarnningUI.OnPressSureHandler", "wait 1");
        }

        /// <summary>
        /// Returns the shop row at the given position. Because of the "as" cast, a missing row or
        /// one of another type gives null, and the caller's next property access then throws.
        /// </summary>
        static ShopCuesComponentUI Row(int index)
        {
            return UIManager.Instance.GetComponentUI("ShopCuesComponentUI", index) as ShopCuesComponentUI;
        }

        [Fact]
        public void CuesBoughtInTheCueShopShowAsOwnedAndOneIsPutInUse()
        {
            using (GameRun run = new GameRun())
            {
                // 30 diamonds, and the 1,000 coins a new player is given.
                LobbyTests.ServerKeeps(run, "PlayerCoinsAssets", LobbyTests.Guest, new DatabaseObject().Set("Coins", 0L).Set("Cash", 30)
                    .Set("Box", 0).Set("Score", 0).Set("SevenSignCount", 0));
                LobbyTests.LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressCuesHandler", "wait 2");
                ShopCuesUI shop = UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI;

                // The cheapest cue (1,000 coins), then the next (2,500): 25 diamonds cover the
                // coins short.
                Assert.Equal("Pine Cue", Row(0).CuesName.text);
                // Buying the 1,000-coin cue with the 1,000 starting coins leaves 0 coins. The
                // bought cue drops out of the buy list, so row 0 moves on to the next cue.
                run.Do("press ListTrans/ShopCuesComponentUI0.OnPressBuyCuesHandler", "wait 1");
                Sure(run);
                Assert.Equal("0", shop.coinsLabel.text);
                Assert.Equal("Birch Cue", Row(0).CuesName.text);
                run.Do("press ListTrans/ShopCuesComponentUI0.OnPressBuyCuesHandler", "wait 1");
                // The 2,500 missing coins are offered for 25 diamonds, which is 100 coins a
                // diamond. The player starts with 30 diamonds, so 5 are left afterwards.
                Assert.Equal("Use 25 diamonds to get the missing 2500 coins?", (UIManager.Instance.GetUI("WarnningUI") as WarnningUI).Content.text);
                Sure(run);
                Assert.Equal("Maple Cue", Row(0).CuesName.text);
                Assert.Equal("0", shop.coinsLabel.text);
                Assert.Equal("5", shop.cashLabel.text);

                run.Do("press ShopCuesUI.OnPressOwnedButtonHandler", "wait 1");
                // The owned list shows cue 2 before cue 1, so the later purchase comes first.
                Assert.Equal(new[] { 2, 1 }, new[] { Row(0).cueid, Row(1).cueid });
                Assert.Equal("Use", Row(0).UseLabel.text);
                run.Do("press ListTrans/ShopCuesComponentUI0.OnPressUseCuesHandler", "wait 1");
                Assert.Equal(2, PlayerDataManager.Instance.currRoledata.userbase.UsingCue);
                // Putting a cue in use disables its own button and relabels it. The other owned
                // row stays enabled, so it can still be picked.
                Assert.False(Row(0).UseTrans.isEnabled);
                Assert.Equal("In use", Row(0).UseLabel.text);
                Assert.True(Row(1).UseTrans.isEnabled);
            }
        }

        [Fact]
        public void APointAddedToPowerRaisesItsLevelAndSpendsThePoint()
        {
            using (GameRun run = new GameRun())
            {
                // "Last" holds the unspent talent points, here 3, and lastPoint shows that number.
                LobbyTests.ServerKeeps(run, "PlayerTechAssets", LobbyTests.Guest, new DatabaseObject().Set("Last", 3));
                LobbyTests.LogIn(run);
                run.Do("press MainLeftTopUI.OnPressTalentHandler", "wait 2");
                TechnologyUI ui = UIManager.Instance.GetUI("TechnologyUI") as TechnologyUI;
                TechnologyComponentUI power = UIManager.Instance.GetComponentUI("TechnologyComponentUI", 0) as TechnologyComponentUI;
                Assert.Equal("3", ui.lastPoint.text);
                Assert.Equal("Level 1", power.StageLabel.text);

                // Row 0 is the power talent. One press raises Force from 0 to 1, takes the points
                // from 3 to 2 and moves the label from Level 1 to Level 2, one above Force.
                run.Do("press ListTrans/TechnologyComponentUI0.OnPressAddButtonHandler", "wait 1");
                Assert.Equal(1, PlayerDataManager.Instance.currRoledata.playerTechAssets.Force);
                Assert.Equal("2", ui.lastPoint.text);
                Assert.Equal("Level 2", power.StageLabel.text);
            }
        }

        [Fact]
        public void AnotherPlayersProfileFromTheRankingShowsTheirCompletedAchievements()
        {
            using (GameRun run = new GameRun())
            {
                LobbyTests.LogIn(run);
                int week = WorldRankManager.Instance.GetThisWeekNumber();
                // Ann's Week1 is set to this week's number so that her winnings count for the
                // current week's ranking.
                LobbyTests.ServerKeeps(run, "UserBase", "ann", new DatabaseObject().Set("NickName", "Ann").Set("IconUrl", "").Set("Country", "").Set("Level", 3)
                    .Set("UsingCue", 400).Set("Week1", week).Set("Winnings1", 5000L));
                DatabaseArray ranks = new DatabaseArray();
                ranks.Add("ann");
                // The ranking record is keyed by the week number as text, and its List holds only
                // "ann", so rank row 0 is Ann.
                LobbyTests.ServerKeeps(run, "WorldRank", week.ToString(), new DatabaseObject().Set("List", ranks));
                // Ann has reached the first achievement and a match one.
                PlayerIO.Connect("ann", "ann", delegate (Client ann)
                {
                    ann.Achievements.ProgressSet("fledging", 1, null);
                    ann.Achievements.ProgressSet("carefulgame", 10, null);
                }, null);
                run.Do("press MainRightBottomUI.OnPressRankPanel", "wait 2");
                (UIManager.Instance.GetComponentUI("RankComponentUI", 0) as RankComponentUI).OnPressOpenRoleInfoUI();
                run.Do("wait 1");

                PopupRoleInfo info = UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo;
                Assert.Equal("Ann", info.Rolename.text);
                // The popup counts 1 completed achievement out of a maximum of 3.
                Assert.Equal("1", info.CurrNum.text);
                Assert.Equal("/3", info.MaxNum.text);
            }
        }

        [Fact]
        public void TheTutorialsMatchPlayedWithThePowerBarIsSavedAsDone()
        {
            using (GameRun run = new GameRun())
            {
                LobbyTests.LogIn(run);
                // A freshly logged-in player is still in the tutorial, so the room entered below
                // is the tutorial match.
                Assert.True(TutorialLogicHelper.Instance.IsTutorial);
                run.Do("press Main2DComponentUI.OnPressOpenUIHandler", "wait 2",
                    "press ContestButtonComponentUI.OnPressEnterHandler", "wait 1",
                    "press ContestButtonComponentUI.OnPressEnterHandler", "wait 40");
                NewGameManager game = NewGameManager.Instance;
                Assert.True(game.PlayWithAI);
                // Polls once a second for up to 60 seconds. It stops as soon as the player can
                // shoot: it is the player's turn, the cue is under control, no shot is in flight
                // and every ball is at rest.
                for (int i = 0; i < 60 && !(DataManager.Instance.IsMyTurn && game.CanControlCue && !game.Shoted && game.AllIsSleeping); i++)
                {
                    run.Do("wait 1");
                }

                // A finger pulls the power bar and lets go.
                run.Do("drag 300 34 150 34");
                Assert.True(game.Shoted);

                // The next start: the first match is an ordinary one.
                LoginTests.Restart(run);
                run.Do("wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                // After the restart the tutorial flag is off, so the shot made above was saved as
                // finishing the tutorial.
                Assert.False(TutorialLogicHelper.Instance.IsTutorial);
            }
        }
    }
}
