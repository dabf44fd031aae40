/*
 * Plays and checks pool matches: offline 8 ball, snooker and 9 ball, plus online rooms where the
 * computer stands in for the opponent. The rule tests start the offline game, take the player's
 * break turn, then rearrange the rack directly on TableController. ClearRack parks unwanted balls
 * out of play, Place moves a ball and refreshes the table, and LineUp sets the cue ball behind a
 * ball in line with a pocket. The shot is fired by setting CueForceValue and pressing
 * CueForceUI.ShotHandler. Turn, foul, score, achievement and winner state is then read from
 * NewGameManager, DataManager, AchievementManager and TableController.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using Xunit.Abstractions;

namespace Game.Tests
{
    public class MatchTests
    {
        readonly ITestOutputHelper log;

        /// <summary>
        /// xUnit passes the output helper for the running test into this constructor.
        /// </summary>
        public MatchTests(ITestOutputHelper log)
        {
            this.log = log;
        }

        /// <summary>
        /// Counts the pocketed object balls, skipping the cue ball (ID 0). With balls 3 and 8 out
        /// it returns 2.
        /// </summary>
        static int BallsDown(TableController table)
        {
            return table.AllBallsList.Count(b => b.ID != 0 && b.ballIsOut);
        }

        /// <summary>Starts the offline 8 ball game from the login screen, as a player offline would.</summary>
        static void StartOffline8Ball(GameRun run)
        {
            // The first wait lets the login screen appear, and the last gives the offline table 5
            // seconds to set up.
            run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.Onpress8BallOffline", "wait 5");
        }

        [Fact]
        public void Offline8BallAgainstTheAIIsPlayedToTheEnd()
        {
            using (GameRun run = new GameRun())
            {
                // The strongest computer, as chosen in the settings before, with a fixed draw of its
                // aim: offline the player has no id, so a winner is seen only when the computer wins.
                PlayerPrefs.SetInt("AILevel", 9);
                // Fixing Unity's random seed makes the computer's draws repeat from run to run.
                Random.InitState(0);
                StartOffline8Ball(run);
                NewGameManager game = NewGameManager.Instance;
                Assert.NotNull(game.m_kTableController);
                Assert.True(game.PlayWithAI);
                Assert.True(game.GameStarted);
                Assert.True(DataManager.Instance.IsMyTurn);
                int myShots = 0;
                // At most 900 one-second steps, ending early once the end-of-battle screen opens.
                // The player shoots only when the same four conditions used in the tutorial test
                // all hold.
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
                }
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
                Assert.True(game.GameOver);
                Assert.True(myShots > 0);
                Assert.NotEqual(string.Empty, DataManager.Instance.winnerID);
            }
        }

        /// <summary>Starts the offline game and waits for the player's break turn.</summary>
        static TableController MyTurn(GameRun run)
        {
            StartOffline8Ball(run);
            Assert.True(DataManager.Instance.IsMyTurn);
            Assert.True(NewGameManager.Instance.CanControlCue);
            return NewGameManager.Instance.m_kTableController;
        }

        /// <summary>Lays a ball at a point of the table.</summary>
        static void Place(TableController table, int id, float x, float z)
        {
            // Only x and z change, and the ball keeps its current height y. RefreshNotInHole runs
            // after every move so the table's record of the balls in play matches the new layout.
            table.AllBallsList[id].PutBack(new Vector3(x, table.AllBallsList[id].PhysicsPosition.y, z));
            table.RefreshNotInHole();
        }

        /// <summary>Lays the cue ball behind the ball, straight in line with the pocket.</summary>
        static void LineUp(TableController table, int id, int hole)
        {
            Vector3 ball = table.AllBallsList[id].PhysicsPosition;
            // y is zeroed before normalising so the direction lies in the table plane.
            Vector3 toPocket = PoolPhysics.Pockets[hole] - ball;
            toPocket.y = 0f;
            // The cue ball goes 0.3 back from the ball, opposite the pocket direction. For a ball
            // at (1.0, 0.4) with the pocket straight along +x, the cue ball lands at (0.7, 0.4).
            Vector3 cue = ball - toPocket.normalized * 0.3f;
            Place(table, 0, cue.x, cue.z);
            // Aiming at the object ball's centre sends it along the line to the pocket.
            table.CueController.AimAt(ball);
        }

        /// <summary>The rest of the rack is cleared away, so only the balls the test lays are on the table.</summary>
        static void ClearRack(TableController table, params int[] keep)
        {
            foreach (PoolBall b in table.AllBallsList)
            {
                // The cue ball and the balls the test keeps stay where they are.
                if (b.ID == 0 || keep.Contains(b.ID)) continue;
                // Parked balls form a row at z = -0.6, spaced 0.07 apart by ID. Ball 1 sits at x =
                // -1.13 and ball 15 at x = -0.15.
                b.PutBack(new Vector3(-1.2f + 0.07f * b.ID, b.PhysicsPosition.y, -0.6f));
            }
            table.RefreshNotInHole();
        }

        /// <summary>Waits, a tenth of a second at a time, until the turn message gives the computer the table.</summary>
        static void WaitForTheComputersTurn(GameRun run)
        {
            // Up to 100 steps of 0.1 s, at most 10 s of game time, stopping as soon as the turn
            // leaves the player.
            for (int i = 0; i < 100 && DataManager.Instance.IsMyTurn; i++) run.Do("wait 0.1");
        }

        static void Shoot(GameRun run, float force)
        {
            DataManager.Instance.CueForceValue = force;
            // The 6-second wait gives the balls time to settle and the rules to be applied before
            // the caller asserts.
            run.Do("press CueForceUI.ShotHandler", "wait 6");
        }

        [Fact]
        public void AShotThatHitsNoBallIsAFoulAndTheTurnPasses()
        {
            using (GameRun run = new GameRun())
            {
                TableController table = MyTurn(run);
                // The match achievements start as an online match's load starts them.
                AchievementManager.Instance.InitPerGame();
                Place(table, 0, TableController.HeadSpot.x, 0f);
                // The cue ball sits at the head spot on the centre line and is aimed along -x,
                // toward x = -2.
                table.CueController.AimAt(new Vector3(-2f, 0f, 0f));
                DataManager.Instance.CueForceValue = 0.3f;
                run.Do("press CueForceUI.ShotHandler", "wait 3");
                Assert.False(NewGameManager.Instance.IsObeyRules);
                Assert.False(DataManager.Instance.IsMyTurn);
                Assert.False(NewGameManager.Instance.IsObeyRules);
                Assert.False(NewGameManager.Instance.GameOver);
                // The foul clears CarefulGame.
                Assert.False(AchievementManager.Instance.CarefulGame);
            }
        }

        [Fact]
        public void PottingABallGivesItsGroupAndKeepsTheTurn()
        {
            using (GameRun run = new GameRun())
            {
                TableController table = MyTurn(run);
                AchievementManager.Instance.InitPerGame();
                // Only balls 3 and 8 stay in play. Ball 3 is then sent into pocket 2.
                ClearRack(table, 3, 8);
                Place(table, 3, 1.0f, 0.4f);
                LineUp(table, 3, 2);
                // At full force: a power shot.
                Shoot(run, 1f);
                Assert.True(table.AllBallsList[3].ballIsOut);
                Assert.False(table.CueBall.ballIsOut);
                Assert.True(DataManager.Instance.IsMyTurn);
                Assert.True(NewGameManager.Instance.IsObeyRules);
                // -1: the player has the small balls.
                Assert.Equal(-1, NewGameManager.Instance.TargetBall);
                // A full-force pot sets PowerGame. The black was not touched, so CushionBlack
                // stays false.
                Assert.True(AchievementManager.Instance.PowerGame);
                Assert.True(AchievementManager.Instance.CarefulGame);
                Assert.False(AchievementManager.Instance.CushionBlack);
            }
        }

        [Fact]
        public void PottingTheEightBeforeTheGroupLosesTheGame()
        {
            using (GameRun run = new GameRun())
            {
                TableController table = MyTurn(run);
                AchievementManager.Instance.InitPerGame();
                ClearRack(table, 8);
                // The black lies clear of the cushion and is sent into it, on to the corner.
                float z = PoolPhysics.HalfWidth - 2.5f * PoolPhysics.BallRadius;
                Place(table, 8, 0.6f, z);
                // The cue ball sits 0.3 from the black at 0.09 rad below the +x line, about
                // (-0.299, -0.027) away. The shot therefore drives the black along +x and slightly
                // toward the cushion.
                Place(table, 0, 0.6f - 0.3f * Mathf.Cos(0.09f), z - 0.3f * Mathf.Sin(0.09f));
                table.CueController.AimAt(table.AllBallsList[8].PhysicsPosition);
                // The break's first hit must not be the 8 on an open table: not a legal shot anyway.
                Shoot(run, 0.35f);
                Assert.True(table.AllBallsList[8].ballIsOut);
                Assert.True(AchievementManager.Instance.CushionBlack);
                run.Do("wait 4");
                Assert.True(NewGameManager.Instance.GameOver);
                // The winner is the opponent's id from netWorkRoledata, so potting the black early
                // hands the game to the other side.
                Assert.Equal(PlayerDataManager.Instance.netWorkRoledata.serverID, DataManager.Instance.winnerID);
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
            }
        }

        [Fact]
        public void PottingTheEightInTheCalledPocketAfterTheGroupWins()
        {
            using (GameRun run = new GameRun())
            {
                TableController table = MyTurn(run);
                // Only ball 3 of the small ones is left: potting it clears the player's group.
                ClearRack(table, 3, 8);
                // Balls 1 to 7 other than 3 are marked pocketed directly, leaving only ball 3 of
                // the player's group.
                foreach (PoolBall b in table.AllBallsList)
                {
                    if (b.ID >= 1 && b.ID <= 7 && b.ID != 3)
                    {
                        b.ballIsOut = true;
                    }
                }
                table.RefreshNotInHole();
                Place(table, 3, 1.0f, 0.4f);
                Place(table, 8, -0.3f, 0.35f);
                LineUp(table, 3, 2);
                Shoot(run, 0.35f);
                Assert.True(DataManager.Instance.IsMyTurn);
                // On the 8: the shot waits for the called pocket.
                Assert.True(table.WaitingForHole);
                Assert.NotNull(table.selectBags);
                run.Do("press SelectBag.OnPressHandler", "wait 1");
                Assert.False(table.WaitingForHole);
                int hole = table.SelectedHole;
                Assert.True(hole >= 0);
                // The black goes on the chosen pocket's side of the table, at 75% of the pocket's
                // x and 60% of its z, and is then lined up with that pocket.
                Place(table, 8, PoolPhysics.Pockets[hole].x * 0.75f, PoolPhysics.Pockets[hole].z * 0.6f);
                LineUp(table, 8, hole);
                Shoot(run, 0.35f);
                Assert.True(table.AllBallsList[8].ballIsOut);
                run.Do("wait 4");
                Assert.True(NewGameManager.Instance.GameOver);
                // This time the winner is the player's own server id.
                Assert.Equal(PlayerDataManager.Instance.currRoledata.serverID, DataManager.Instance.winnerID);
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
            }
        }

        [Fact]
        public void ANewPlayersFirstOnlineMatchFromTheLobbyIsTheTutorialsAgainstTheStrongestComputer()
        {
            using (GameRun run = new GameRun())
            {
                // The lobby's 8 ball entry, then the first room's card: centred, then entered.
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5",
                    "press Main2DComponentUI.OnPressOpenUIHandler", "wait 2",
                    "press ContestButtonComponentUI.OnPressEnterHandler", "wait 1",
                    "press ContestButtonComponentUI.OnPressEnterHandler", "wait 40");
                // The match runs in the PhysicsTest scene, and the matching screen is already gone
                // after the 40-second wait.
                Assert.Equal("PhysicsTest", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.False(UIManager.Instance.ContainsUI("RoleMatchingUI"));
                Assert.False(TutorialLogicHelper.Instance.IsTutorial);
                Assert.True(ClientServer.Instance.IsAI());
                Assert.True(NewGameManager.Instance.PlayWithAI);
                // No AILevel is set in this test, yet the level reported is 10.
                Assert.Equal(10, MathHelper.Instance.GetAILevel());
                Assert.True(NewGameManager.Instance.GameStarted);
            }
        }

        [Fact]
        public void AnOnlineSingle8BallMatchWithNoSecondPlayerIsPlayedAgainstTheComputer()
        {
            using (GameRun run = new GameRun())
            {
                PlayerPrefs.SetInt("AILevel", 9);
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
                Assert.Equal(LoginType.IN, DataManager.Instance.LoginState);
                // A player past the tutorial enters the first 8 ball room of the single match list.
                TutorialLogicHelper.Instance.IsTutorial = false;
                run.Do("press Main2DComponentUI.OnPressOpenUIHandler", "wait 2",
                    "press ContestButtonComponentUI.OnPressEnterHandler", "wait 1",
                    "press ContestButtonComponentUI.OnPressEnterHandler", "wait 45");
                NewGameManager game = NewGameManager.Instance;
                Assert.Equal("PhysicsTest", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.True(ClientServer.Instance.IsAI());
                Assert.True(game.PlayWithAI);
                // The same play loop as the offline match: at most 900 one-second steps, shooting
                // at half force whenever the player can.
                for (int i = 0; i < 900 && !UIManager.Instance.ContainsUI("BattleEndUI"); i++)
                {
                    if (DataManager.Instance.IsMyTurn && game.CanControlCue && !game.Shoted && game.AllIsSleeping)
                    {
                        DataManager.Instance.CueForceValue = 0.5f;
                        run.Do("press CueForceUI.ShotHandler");
                    }
                    run.Do("wait 1");
                }
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
                Assert.True(game.GameOver);
                Assert.NotEqual(string.Empty, DataManager.Instance.winnerID);
            }
        }

        [Fact]
        public void AnOnlineSidePocketPlayerLeftAloneInTheMatchRoomPlaysTheComputer()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
                // A player past the tutorial: the lobby's 9 ball entry, then the centred room's card
                // tapped twice. The computer comes well within the matching screen's 30 s.
                TutorialLogicHelper.Instance.IsTutorial = false;
                // Main2DComponentUI2 is the third lobby entry, and ContestButtonComponentUI1 is
                // the second room card.
                run.Do("press ListTrans/Main2DComponentUI2.OnPressOpenUIHandler", "wait 2",
                    "press ContestButtonComponentUI1.OnPressEnterHandler", "wait 1",
                    "press ContestButtonComponentUI1.OnPressEnterHandler", "wait 15");
                // After 15 seconds the matching screen already names the second player "AI". The
                // further 30 seconds let the match load into SideScene.
                Assert.Equal("AI", (UIManager.Instance.GetUI("RoleMatchingUI") as RoleMatchingUI).role2Name.text);
                run.Do("wait 30");
                Assert.Equal("SideScene", UnityEngine.SceneManagement.SceneManager.GetActiveScene().name);
                Assert.True(ClientServer.Instance.IsAI());
                Assert.True(NewGameManager.Instance.PlayWithAI);
            }
        }

        [Fact]
        public void ASnookerShotThatHitsNoBallGivesTheComputerFourPoints()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.OnpressSnookerOffline", "wait 5");
                TableController table = NewGameManager.Instance.m_kTableController;
                Assert.True(table.IsSnooker);
                // 22 balls: the cue ball, 15 reds and 6 colours.
                Assert.Equal(22, table.AllBallsList.Count);
                Assert.True(DataManager.Instance.IsMyTurn);
                // The cue ball is aimed along -x from where it stands, at light force.
                table.CueController.AimAt(table.CueBall.PhysicsPosition + new Vector3(-1f, 0f, 0f));
                DataManager.Instance.CueForceValue = 0.2f;
                run.Do("press CueForceUI.ShotHandler");
                WaitForTheComputersTurn(run);
                Assert.False(NewGameManager.Instance.IsObeyRules);
                Assert.False(DataManager.Instance.IsMyTurn);
                Assert.Equal(0, NewGameManager.Instance.score1);
                // The miss gives the computer 4 points and the player 0.
                Assert.Equal(4, NewGameManager.Instance.score2);
            }
        }

        [Fact]
        public void NineBallFirstHittingABallOtherThanTheLowestIsAFoul()
        {
            using (GameRun run = new GameRun())
            {
                run.Do("wait 2", "press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.OnpressSideOffline1", "wait 5");
                TableController table = NewGameManager.Instance.m_kTableController;
                Assert.True(table.IsSide);
                // 10 balls: the cue ball and nine object balls.
                Assert.Equal(10, table.AllBallsList.Count);
                ClearRack(table, 1, 5);
                Place(table, 1, 0.9f, -0.4f);
                Place(table, 5, 0.5f, 0.3f);
                Place(table, 0, 0f, 0.3f);
                // Ball 1 is the lowest on the table, but the cue ball is aimed at ball 5, which it
                // hits first.
                table.CueController.AimAt(table.AllBallsList[5].PhysicsPosition);
                DataManager.Instance.CueForceValue = 0.3f;
                run.Do("press CueForceUI.ShotHandler");
                WaitForTheComputersTurn(run);
                Assert.False(DataManager.Instance.IsMyTurn);
                Assert.False(NewGameManager.Instance.IsObeyRules);
            }
        }
    }
}
