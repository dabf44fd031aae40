/*
 * Drives the game through its commands to check what the tables do with a guest's coins. LogIn
 * writes the guest's stored coins and reloads them. The tests then enter a table and play by
 * polling: MyTurn looks for the turn buttons, and PlayGame runs until the table's gaming flag has
 * risen and fallen. StoredCoins reads the record back, so each test can compare it with the seat's
 * coins. Id depends on the logged-in player, so LogIn must come first in every test.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Game.Tests
{
    public class TwentyEightTests
    {
        /// <summary>
        /// The server ID of the player now logged in, used as the key of the stored coins record by
        /// both LogIn and StoredCoins.
        /// </summary>
        static string Id { get { return PlayerDataManager.Instance.currRoledata.serverID; } }

        /// <summary>A guest logs in; the guest's stored coins are set to these, and the game
        /// loads them as it does the player's data.</summary>
        internal static void LogIn(GameRun run, long coins)
        {
            // The five-second wait lets the guest login finish, so Id has a server ID before the
            // record is written.
            run.Do("wait 1", "press LoginUI.OnPressGuestHandler", "wait 5");
            DataManager.Instance.Client.BigDB.Load("PlayerCoinsAssets", Id, o => o.Set("Coins", coins).Save());
            // The short waits give the load callbacks time to run before the next step reads what
            // they wrote.
            run.Do("wait 0.1");
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Load(Id, null, null);
            run.Do("wait 0.1");
        }

        /// <summary>The lobby's 28 button, then the first table.</summary>
        static void EnterTable(GameRun run)
        {
            run.Do("press MainLeftTopUI.OnPress28PointHandler", "press PopUp28PointUI.OnPress28Point1Handler", "wait 1");
        }

        /// <summary>
        /// The turn buttons exist in the scene only while it is the player's turn, so their
        /// presence is the turn test.
        /// </summary>
        internal static bool MyTurn() { return Object.FindObjectOfType<_28Buttons>() != null; }

        /// <summary>
        /// The seat whose ID is this client's own.
        /// </summary>
        static ClientMap Me { get { return TwentyEightClient.instance[TwentyEightClient.instance.theClientID]; } }

        /// <summary>Plays a game to its result, running the commands on each of the player's turns.</summary>
        static void PlayGame(GameRun run, params string[] onTurn)
        {
            // Hands back the same commands on every turn.
            PlayGame(run, () => onTurn);
        }

        static void PlayGame(GameRun run, System.Func<string[]> onTurn)
        {
            // The flag keeps a call made between games from returning at once: it waits for gaming
            // to turn true and returns at the first poll after it turns false.
            bool started = false;
            // 600 polls of half a second give a game up to 300 seconds.
            for (int i = 0; i < 600; i++)
            {
                run.Do("wait 0.5");
                if (TwentyEightClient.instance.gaming) started = true;
                else if (started) return;
                // onTurn is called once for each poll on which the buttons show, so a function
                // with a counter moves on once per turn.
                if (MyTurn()) run.Do(onTurn());
            }
            Assert.Fail("The game came to no result.");
        }

        static long StoredCoins(GameRun run)
        {
            // Stays -1 if the load callback has not run within the wait.
            long coins = -1;
            DataManager.Instance.Client.BigDB.Load("PlayerCoinsAssets", Id, o => coins = o.GetLong("Coins"));
            run.Do("wait 0.1");
            return coins;
        }

        [Fact]
        public void EnteringTheTableSeatsThePlayerAndAGameMovesItsCoins()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 1000);
                EnterTable(run);
                Assert.Equal("Test", SceneManager.GetActiveScene().name);
                Assert.Equal(Id, Me.serverID);
                Assert.Equal(1000, Me.coins);
                Assert.All(TwentyEightClient.instance.clientMaps, seat => Assert.True(seat.gameObject.activeSelf));

                // A call taking a ball, a raise to 15 without one, then a fold.
                string[][] turns =
                {
                    new[] { "press _28Buttons.Call1Button" },
                    new[] { "press _28Buttons.RaiseButton", "click raise_2", "press _28Buttons.Call2Button" },
                    new[] { "press _28Buttons.FoldButton" },
                };
                int turn = 0;
                // The game is expected to end within these three turns, the last being a fold.
                PlayGame(run, () => turns[turn++]);
                long table = Me.coins;
                // Joining takes three stakes, 15, the ball call costs 5 and the raise 15, so 1000
                // - 15 - 5 - 15 = 965.
                Assert.Equal(1000 - 3 * 5 - 5 - 15, table);
                // The table's coins and the stored record must agree once the game has ended.
                Assert.Equal(table, StoredCoins(run));

                // Leaving brings the player's own copy of the coins to the table's, and the
                // player back to the lobby.
                run.Do("wait 3", "click Table/back");
                Assert.Equal(table, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins);
                run.Do("wait 3");
                Assert.Equal("GameStart", SceneManager.GetActiveScene().name);
                Assert.True(UIManager.Instance.ContainsUI("MainLeftTopUI"));
            }
        }

        [Fact]
        public void FoldingLeavesTheStakeOfTheGameInThePot()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 1000);
                EnterTable(run);
                PlayGame(run, "press _28Buttons.FoldButton");
                Assert.False(Me.canActive);
                Assert.Equal(1000 - 3 * 5, Me.coins);
                Assert.Equal(1000 - 3 * 5, StoredCoins(run));
            }
        }

        [Fact]
        public void ARaiseSetsTheStakeTheOthersCall()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 1000);
                EnterTable(run);
                for (int i = 0; i < 40 && !MyTurn(); i++) run.Do("wait 0.5");
                // raise_1 sets the stake to 10, and Call1 pays it and takes one ball: 1000 - 15 -
                // 10 = 975.
                run.Do("press _28Buttons.RaiseButton", "click raise_1", "press _28Buttons.Call1Button", "wait 0.5");
                Assert.Equal(10, TwentyEightClient.instance.stake);
                Assert.Equal(1000 - 3 * 5 - 10, Me.coins);
                Assert.Single(Me.allPublicBall);
                run.Do("wait 5");
                // The other two seats start at 5000 and match the raise: 5000 - 15 - 10 = 4975.
                Assert.Equal(5000 - 3 * 5 - 10, TwentyEightClient.instance.clientMaps[1].coins);
                Assert.Equal(5000 - 3 * 5 - 10, TwentyEightClient.instance.clientMaps[2].coins);
            }
        }

        [Fact]
        public void TheSecondTablePlaysForHigherStakes()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 5000);
                run.Do("press MainLeftTopUI.OnPress28PointHandler", "press PopUp28PointUI.OnPress28Point2Handler", "wait 1");
                for (int i = 0; i < 40 && !MyTurn(); i++) run.Do("wait 0.5");
                // At 100 a stake, the three stakes taken on joining come to 300, and the stored
                // record already shows them.
                Assert.Equal(100, TwentyEightClient.instance.stake);
                Assert.Equal(5000 - 3 * 100, Me.coins);
                Assert.Equal(5000 - 3 * 100, StoredCoins(run));
                run.Do("press _28Buttons.Call1Button", "wait 0.5");
                // A call costs one more stake, taking 4700 to 4600.
                Assert.Equal(5000 - 4 * 100, Me.coins);
            }
        }

        [Fact]
        public void ATurnLeftToRunOutFoldsThePlayer()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 1000);
                EnterTable(run);
                for (int i = 0; i < 40 && !MyTurn(); i++) run.Do("wait 0.5");
                Assert.True(MyTurn());
                // Waiting 18 seconds lets the turn run out, and the seat is then folded without a
                // press.
                run.Do("wait 18");
                Assert.False(MyTurn());
                Assert.False(Me.canActive);
                // With no commands the game is just waited out, so only the 15 paid on joining is
                // lost.
                PlayGame(run);
                Assert.Equal(1000 - 3 * 5, StoredCoins(run));
            }
        }

        [Fact]
        public void TheWinnerShowsItsBalls()
        {
            using (GameRun run = new GameRun())
            {
                // A fixed deal (the engine seeds its draws anew at each start): on some deals the
                // player loses every coin before a win.
                UnityEngine.Random.InitState(0);
                LogIn(run, 1000);
                EnterTable(run);
                // Up to 20 games are played, and the first that raises the player's coins counts
                // as a win.
                for (int game = 0; game < 20; game++)
                {
                    long before = Me.coins;
                    // The first call of a game takes a ball, and every later call uses the second
                    // call button.
                    PlayGame(run, () => new[] { Me.allPublicBall.Count == 0 ? "press _28Buttons.Call1Button" : "press _28Buttons.Call2Button" });
                    if (Me.coins <= before) continue;
                    run.Do("wait 1", "press GlobalUI.OnShowScoreClick", "wait 0.5");
                    Assert.True(ShowScoreDialog.instance.gameObject.activeSelf);
                    return;
                }
                Assert.Fail("The player won no game.");
            }
        }

        [Fact]
        public void APlayerSeatedBackAtTheGameSeesEachBallOnce()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 1000);
                EnterTable(run);
                for (int i = 0; i < 40 && !MyTurn(); i++) run.Do("wait 0.5");
                // The next seat takes a ball before the player leaves and comes back.
                run.Do("press _28Buttons.FoldButton", "wait 2", "click Table/back", "wait 1");
                EnterTable(run);
                // Seats wrap modulo three, so the seat after ID 2 is seat 0.
                ClientMap next = TwentyEightClient.instance[(TwentyEightClient.instance.theClientID + 1) % 3];
                Assert.NotEmpty(next.allPublicBall);
                // A list equal to its distinct values holds no ball twice after the player comes
                // back.
                Assert.All(TwentyEightClient.instance.clientMaps, seat => Assert.Equal(seat.allPublicBall.Distinct(), seat.allPublicBall));
            }
        }

        [Fact]
        public void ATableRefusesAPlayerWithTooFewCoins()
        {
            using (GameRun run = new GameRun())
            {
                LogIn(run, 50);
                // A new object carrying the table entry lets its OnClick be pressed straight from
                // the lobby.
                new GameObject("28").AddComponent<_28Enter>();
                run.Do("press _28Enter.OnClick", "wait 1");
                // The player stays in the lobby and the stored 50 coins are untouched.
                Assert.Equal("GameStart", SceneManager.GetActiveScene().name);
                Assert.Equal(50, StoredCoins(run));
            }
        }
    }
}
