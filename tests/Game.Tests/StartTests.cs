using Xunit;

namespace Game.Tests
{
    public class StartTests
    {
        [Fact]
        public void GameStartShowsTheBackground()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1");
                Assert.True(UIManager.Instance.ContainsUI("MainBG"));
                Assert.Contains("UIManager/Center/MainBG [MainBG]", Screen(run));
            }
        }

        static string Screen(GameRun run)
        {
            run.Do("screen");
            return run.Output.ToString();
        }
    }
}
