/*
 * Checks that one second after launch the UI tree dump shows the main background and the login
 * screen under UIManager's center anchor.
 */
using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartShowsTheBackgroundAndTheLoginScreen()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1");
                string screen = Screen(run);
                Assert.Contains("UIManager/Center/MainBG [MainBG]", screen);
                Assert.Contains("UIManager/Center/LoginUI [LoginUI]", screen);
            }
        }

        static string Screen(GameRun run)
        {
            run.Do("screen");
            return run.Output.ToString();
        }
    }
}
