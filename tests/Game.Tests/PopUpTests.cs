/*
 * Drives a logged-in or offline game through scripted presses and waits, then reads the pop-ups'
 * labels and the players' stored values to check what each pop-up shows and what its buttons
 * change. Most tests log in as a new guest through the shared LogIn helper, so their coin
 * expectations start from that guest's 1,000 coins. Expected texts come from the language table
 * through Text, not from literal strings, except where the test has switched the language itself.
 * Each test runs inside its own GameRun, disposed at the end of the using block.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The pop-ups that the placeholder prefabs' lists wire and fill.</summary>
    public class PopUpTests
    {
        /// <summary>
        /// Returns the localized string stored under the numeric key, so an assertion matches the
        /// loaded language table rather than a hard-coded wording.
        /// </summary>
        static string Text(int id)
        {
            return JsonManager.Instance.languageConfigure[id];
        }

        [Fact]
        public void TwoDialogsInARowEachShowTheirOwnTextAndRunTheirOwnAction()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                // The second cue costs more than a new player's 1,000 coins, the first that much.
                run.Do("press MainLeftBottomUI.OnPressCuesHandler", "wait 2", "press ShopCuesComponentUI1.OnPressBuyCuesHandler", "wait 1");
                // The first purchase is refused, so the warning shows entry 522 and not a price
                // confirmation.
                Assert.Equal(Text(522), (UIManager.Instance.GetUI("WarnningUI") as WarnningUI).Content.text);
                run.Do("press WarnningUI.OnPressCloseHandler", "wait 2");
                // Closing has to remove the warning from the UI manager, not only hide it;
                // otherwise the next read of WarnningUI could pick up the previous dialog's text.
                Assert.False(UIManager.Instance.ContainsUI("WarnningUI"));
                run.Do("press ShopCuesComponentUI0.OnPressBuyCuesHandler", "wait 1");
                // Entry 592 is a format string, filled here with 1,000: the first cue's price,
                // which equals the starting balance.
                Assert.Equal(string.Format(Text(592), 1000), (UIManager.Instance.GetUI("WarnningUI") as WarnningUI).Content.text);
                // Confirming spends the whole balance, 1,000 − 1,000 = 0, and the shop is expected
                // to close after the purchase.
                run.Do("press WarnningUI.OnPressSureHandler", "wait 3");
                Assert.False(UIManager.Instance.ContainsUI("ShopUI"));
                Assert.Equal(0, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }

        [Fact]
        public void TheSettingsChooseTheAiLevelAndTheLanguageRelabelsTheLobby()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                run.Do("press MainRightBottomUI.OnPressSettingPanel", "wait 2");
                PopUpSettingUI settings = UIManager.Instance.GetUI("PopUpSettingUI") as PopUpSettingUI;
                // Before any choice is made, the AI label shows entry 1130.
                Assert.Equal(Text(1130), settings.CurrentAILevelLabel.text);
                // The AI rows follow the two language rows, in a list that opens on a press.
                run.Do("press PopUpSettingUI.OnPressAILevelHandler", "press LanguageComponentUI4.OnPressAILevelHander");
                // Rows 0 and 1 are the languages, so index 4 is the third AI row: rows 2, 3 and 4
                // give levels 1, 2 and 3.
                Assert.Equal(3, MathHelper.Instance.GetAILevel());
                // Row 1 of the language list is Spanish; the eight-second wait gives the lobby
                // time to rebuild its labels before the screen is dumped.
                run.Do("press PopUpSettingUI.OnPressLanguageHandler", "press LanguageComponentUI1.OnPressLanguageHander", "wait 8");
                Assert.Equal("Spanish", PlayerPrefs.GetString("Languages"));
                // The screen dump wraps label text in quotes, so this checks a whole label and not
                // part of one.
                Assert.Contains("\"Bola 8\"", ServerDataTests.Screen(run));
            }
        }

        [Fact]
        public void AChatPhrasePressedInAMatchShowsOverThePlayer()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.Onpress8BallOffline", "wait 5",
                    "press GameSceneLeftTopUI.OnPressChatHandler", "wait 1");
                ChatMessageSelectUI chat = UIManager.Instance.GetUI("ChatMessageSelectUI") as ChatMessageSelectUI;
                // The phrase selector is expected to list eight phrases.
                Assert.Equal(8, chat.ChatMessageSelectionList.childCount);
                run.Do("press ChatMessageComponentUI2.OnPressHander", "wait 1");
                Assert.False(chat.gameObject.activeSelf);
                // Row 2 holds entry 1142; pressing it closes the selector and shows that phrase,
                // as a quoted label, over the player.
                Assert.Contains("\"" + Text(1142) + "\"", ServerDataTests.Screen(run));
            }
        }

        [Fact]
        public void SigningInOnTheFirstDayPaysItsCoins()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressActivityPanel", "wait 3", "press ListScript0.OnPressHandler", "wait 5");
                // A new guest's 1,000 coins plus the first entry of the seven-day reward list; a
                // day-one reward of 200, for example, gives 1,200.
                Assert.Equal(1000 + DataManager.Instance.ActivitySevenSign.List[0], PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }

        [Fact]
        public void ASignInLateLastSundayStartsThisWeekAgainFromTheFirstDay()
        {
            using (GameRun run = new GameRun())
            {
                // All seven days of last week signed, the last a minute before this Monday.
                System.DateTime monday = System.DateTime.Now.Date.AddDays(-(((int)System.DateTime.Now.DayOfWeek + 6) % 7));
                // The monday value counts back (DayOfWeek + 6) % 7 days, which is the number of
                // days since Monday: a Wednesday (3) gives 9 % 7 = 2, and a Sunday (0) gives 6.
                LobbyTests.ServerKeeps(run, "PlayerCoinsAssets", LobbyTests.Guest, new PlayerIOClient.DatabaseObject().Set("Coins", 1000L)
                    .Set("Cash", 0).Set("Box", 0).Set("Score", 0).Set("SevenSignCount", 7).Set("SevenSignLasetTime", monday.AddMinutes(-1)));
                ServerDataTests.LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressActivityPanel", "wait 3");
                ActivitySignUI sign = (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).SignInUIObj;
                // Only day one is enabled: a completed week that ended before this Monday resets
                // the count, instead of continuing to an eighth day.
                Assert.True(sign.ListScript[0].ItemBtn.isEnabled);
                Assert.False(sign.ListScript[1].ItemBtn.isEnabled);
            }
        }

        [Fact]
        public void TwoSlotSpinsStopAndShowTheirWins()
        {
            using (GameRun run = new GameRun())
            {
                ServerDataTests.LogIn(run);
                // Reels that pay on the first spin.
                Random.InitState(2);
                // The seed must be set before the first spin, because the reels draw from
                // UnityEngine.Random.
                run.Do("press Main2DComponentUI4.OnPressOpenUIHandler", "wait 2", "press PopUpMiniGameUI.OnPressSlotHandler", "wait 2");
                PopUpSlotMachineUI slot = UIManager.Instance.GetUI("PopUpSlotMachineUI") as PopUpSlotMachineUI;
                long won = 0;
                for (int spin = 0; spin < 2; spin++)
                {
                    run.Do("press PopUpSlotMachineUI.OnPressSpinHandler", "wait 10");
                    // addCoinsThis holds only the last spin's win, so the wins are summed one spin
                    // at a time, and each spin's label must show that win with comma formatting.
                    won += SlotsManager.Instance.addCoinsThis;
                    Assert.Equal(MathHelper.Instance.Get888Comma888FormatString(SlotsManager.Instance.addCoinsThis), slot.WinCoinsLabel.text);
                }
                Assert.True(won > 0);
                // times_50 counts the spins charged at 50 coins, so two spins cost 100.
                Assert.Equal(2, PopUpSlotMachineUI.times_50);
                long stored = -1;
                // Stored stays −1 until the load's callback runs; the short wait below lets it
                // complete before the value is compared.
                DataManager.Instance.Client.BigDB.Load("PlayerCoinsAssets", PlayerDataManager.Instance.currRoledata.serverID, o => stored = o.GetLong("Coins"));
                run.Do("wait 0.1");
                // With a single win of 300, for example, the stored balance is 1,000 − 100 + 300 =
                // 1,200.
                Assert.Equal(1000 - 2 * 50 + won, stored);
                // The win is added once, by the slot itself, not again by the server's answer.
                Assert.Equal(stored, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }
    }
}
