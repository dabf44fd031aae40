using System.Globalization;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The player's fingers on the match screen: aim, power, the cue ball in hand.</summary>
    public class TouchTests
    {
        static TableController StartOffline8Ball(GameRun run)
        {
            run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.Onpress8BallOffline", "wait 5");
            Assert.True(DataManager.Instance.IsMyTurn);
            return NewGameManager.Instance.m_kTableController;
        }

        static void Place(TableController table, int id, float x, float z)
        {
            table.AllBallsList[id].PutBack(new Vector3(x, table.AllBallsList[id].PhysicsPosition.y, z));
            table.RefreshNotInHole();
        }

        static string Pixels(Vector3 p)
        {
            Vector2 s = TableController.ToScreen(p);
            return s.x.ToString("R", CultureInfo.InvariantCulture) + " " + s.y.ToString("R", CultureInfo.InvariantCulture);
        }

        /// <summary>A finger drags over the table onto the ball, then pulls the power bar a third of the way.</summary>
        static void AimAndShoot(GameRun run, TableController table, int id)
        {
            run.Do("drag 640 160 " + Pixels(table.AllBallsList[id].PhysicsPosition), "drag 300 34 200 34", "wait 6");
        }

        [Fact]
        public void APlayerWhoAimsByTouchPotsTheLastBallAndTheEightAndWins()
        {
            using (GameRun run = new GameRun())
            {
                TableController table = StartOffline8Ball(run);
                // Only ball 3 of the small ones is left, straight below the top middle pocket.
                foreach (PoolBall b in table.AllBallsList)
                {
                    if (b.ID >= 1 && b.ID <= 7 && b.ID != 3) b.ballIsOut = true;
                }
                Place(table, 3, 0f, 0.4f);
                Place(table, 0, 0f, 0.05f);
                AimAndShoot(run, table, 3);
                Assert.True(table.AllBallsList[3].ballIsOut);
                Assert.True(DataManager.Instance.IsMyTurn);
                Assert.True(table.WaitingForHole);
                // The 8 goes to the bottom middle pocket, called first.
                run.Do("press TableController/SelectBag4.OnPressHandler", "wait 1");
                Place(table, 8, 0f, -0.35f);
                Place(table, 0, 0f, -0.05f);
                AimAndShoot(run, table, 8);
                run.Do("wait 4");
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
                Assert.Equal(PlayerDataManager.Instance.currRoledata.serverID, DataManager.Instance.winnerID);
                Assert.Equal(1, PlayerPrefs.GetInt("WinCount"));
            }
        }

        [Fact]
        public void AfterTheComputersFoulThePlayerPlacesTheCueBallByTouchAndPlaysOn()
        {
            using (GameRun run = new GameRun())
            {
                // The computer's aim is a draw: a fixed one, so that its shot runs as the waits below expect.
                Random.InitState(1);
                TableController table = StartOffline8Ball(run);
                // The player pots 3 (the small balls are theirs), then sends 5 to the end cushion.
                Place(table, 3, 0f, 0.4f);
                Place(table, 0, 0f, 0.05f);
                AimAndShoot(run, table, 3);
                Assert.Equal(-1, NewGameManager.Instance.TargetBall);
                Place(table, 5, -0.9f, -0.3f);
                Place(table, 0, -0.6f, -0.3f);
                AimAndShoot(run, table, 5);
                Assert.False(DataManager.Instance.IsMyTurn);
                // The computer's cue ball lies among small balls: whatever it hits first is a foul.
                Vector3 white = new Vector3(-0.3f, 0f, -0.3f);
                Place(table, 0, white.x, white.z);
                int[] ring = { 1, 2, 4, 5, 6, 7 };
                for (int i = 0; i < ring.Length; i++)
                {
                    float a = i * Mathf.PI / 3f;
                    Place(table, ring[i], white.x + Mathf.Cos(a) * PoolPhysics.BallRadius * 2.05f, white.z + Mathf.Sin(a) * PoolPhysics.BallRadius * 2.05f);
                }
                for (int i = 0; i < 300 && !DataManager.Instance.IsMyTurn; i++) run.Do("wait 0.1");
                run.Do("wait 0.5");
                Assert.True(DataManager.Instance.IsMyTurn);
                Assert.False(NewGameManager.Instance.IsObeyRules);
                Assert.True(table.WhiteBallSigns.handAlpha.gameObject.activeSelf);
                // The finger takes the cue ball and lays it behind 2, in line with the bottom left pocket.
                foreach (PoolBall b in table.AllBallsList)
                {
                    if (b.ID != 0 && !b.ballIsOut) Place(table, b.ID, -1f + 0.07f * b.ID, 0.6f);
                }
                Place(table, 2, -1f, -0.365f);
                Vector3 spot = new Vector3(-0.7f, 0f, -0.065f);
                run.Do("drag " + Pixels(table.CueBall.PhysicsPosition) + " " + Pixels(spot));
                Assert.True((table.CueBall.PhysicsPosition - new Vector3(spot.x, table.CueBall.PhysicsPosition.y, spot.z)).magnitude < 0.001f);
                AimAndShoot(run, table, 2);
                Assert.True(table.AllBallsList[2].ballIsOut);
                Assert.True(DataManager.Instance.IsMyTurn);
            }
        }

        [Fact]
        public void OnAWideScreenAPullOfThePowerBarWhereItStandsShoots()
        {
            int width = Screen.width;
            Screen.width = 1600;
            try
            {
                using (GameRun run = new GameRun())
                {
                    TableController table = StartOffline8Ball(run);
                    Vector3 white = table.CueBall.PhysicsPosition;
                    // The wide layout stands the bar upright at x 50: a pull down along it.
                    run.Do("drag 70 200 70 40", "wait 1");
                    Assert.NotEqual(white, table.CueBall.PhysicsPosition);
                }
            }
            finally
            {
                Screen.width = width;
            }
        }

        [Fact]
        public void GivingUpAnOfflineSnookerMatchLosesIt()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.OnpressSnookerOffline", "wait 5");
                run.Do("press GiveUpBtnUI.GoToGameOver", "wait 1", "press WarnningUI.OnPressSureHandler", "wait 4");
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
                Assert.NotEqual(PlayerDataManager.Instance.currRoledata.serverID, DataManager.Instance.winnerID);
                Assert.Equal(0, PlayerPrefs.GetInt("WinCount"));
            }
        }
    }
}
