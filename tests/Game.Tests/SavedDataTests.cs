/*
 * Checks that data survives a restart. Each test plays inside one GameRun, calls Start to launch
 * the game again within that run, and then expects the login, the player id, the coins or the
 * nickname from the first launch, with no new login step.
 */
using Xunit;

namespace Game.Tests
{
    /// <summary>What a player leaves behind in one start of the game is there at the next.</summary>
    public class SavedDataTests
    {
        [Fact]
        public void AGuestStartedAgainHasTheCoinsOfTheLastStartAndNoFreeCoinsTwice()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5",
                    "press MainLeftTopUI.OnPressFreeCoinsHandler", "wait 1",
                    "press PopUpFreeCoinsUI.OnPressReceiveHandler", "wait 5");
                string player = PlayerDataManager.Instance.currRoledata.serverID;
                long coins = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
                // A new guest's 1,000 coins plus the free-coins reward gives 1,048.
                Assert.Equal(1048, coins);

                // Start relaunches the game without disposing the run, so whatever was saved is
                // still there; the five-second wait covers the login that happens without any
                // press.
                run.Start();
                run.Do("wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                Assert.Equal(player, PlayerDataManager.Instance.currRoledata.serverID);
                Assert.Equal(coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                run.Do("press MainLeftTopUI.OnPressFreeCoinsHandler", "wait 1",
                    "press PopUpFreeCoinsUI.OnPressReceiveHandler", "wait 5");
                // A second claim after the restart leaves the coins unchanged, so the claimed
                // state has to be saved with the player and not kept only in memory.
                Assert.Equal(coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
            }
        }

        [Fact]
        public void APlayerWhoTickedSavePasswordIsLoggedInByItselfAtTheNextStart()
        {
            using (GameRun run = new GameRun())
            {
                // The toggle's onChange, as the pop-up wires it, tells the login screen.
                run.RegisterShark("click PopUpRegisterUI/toggle");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);

                run.Start();
                run.Do("wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                // With the password saved, the login screen is skipped entirely and the registered
                // nickname is loaded.
                Assert.False(UIManager.Instance.ContainsUI("LoginUI"));
                Assert.Equal("Shark", PlayerDataManager.Instance.currRoledata.userbase.NickName);
            }
        }
    }
}
