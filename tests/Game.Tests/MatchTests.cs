using System.Linq;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class MatchTests
    {
        readonly ITestOutputHelper log;

        public MatchTests(ITestOutputHelper log)
        {
            this.log = log;
        }

        static int BallsDown(TableController table)
        {
            return table.AllBallsList.Count(b => b.ID != 0 && b.ballIsOut);
        }

        /// <summary>Starts the offline 8 ball game from the login screen, as a player offline would.</summary>
        static void StartOffline8Ball(GameRun run)
        {
            run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.Onpress8BallOffline", "wait 5");
        }

        [Fact]
        public void Offline8BallAgainstTheAIIsPlayedToTheEnd()
        {
            using (GameRun run = new GameRun())
            {
                // The strongest computer, as chosen in the settings before.
                UnityEngine.PlayerPrefs.SetInt("AILevel", 9);
                StartOffline8Ball(run);
                NewGameManager game = NewGameManager.Instance;
                Assert.NotNull(game.m_kTableController);
                Assert.True(game.PlayWithAI);
                Assert.True(game.GameStarted);
                Assert.True(DataManager.Instance.IsMyTurn);
                int myShots = 0;
                for (int i = 0; i < 900 && !UIManager.Instance.ContainsUI("BattleEndUI"); i++)
                {
                    if (DataManager.Instance.IsMyTurn && game.CanControlCue && !game.Shoted && game.AllIsSleeping)
                    {
                        // The player drags the force bar half way and lets go.
                        DataManager.Instance.CueForceValue = 0.5f;
                        run.Do("press CueForceUI.ShotHandler");
                        myShots++;
                    }
                    run.Do("wait 1");
                    log.WriteLine(i + " mine " + DataManager.Instance.IsMyTurn + " target " + game.TargetBall + " down " + BallsDown(game.m_kTableController ?? new TableController()) + " over " + game.GameOver);
                }
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
                Assert.True(game.GameOver);
                Assert.True(myShots > 0);
                Assert.NotEqual(string.Empty, DataManager.Instance.winnerID);
            }
        }
    }
}
