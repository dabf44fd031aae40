/*
 * Checks in one run that a guest who folds at the second table, leaves that game running and then
 * picks the first table plays at the first table's stake.
 */
using Xunit;

namespace Game.Tests
{
    public class TwentyEightHallTests
    {
        [Fact]
        public void APlayerWhoLeftAGameOfOneHallSitsAtANewTableOfTheOther()
        {
            using (GameRun run = new GameRun())
            {
                TwentyEightTests.LogIn(run, 5000);
                // The second table's game is left running after a fold, then the first table is chosen.
                run.Do("press MainLeftTopUI.OnPress28PointHandler", "press PopUp28PointUI.OnPress28Point2Handler", "wait 1");
                // Polls for the turn buttons up to 40 times, half a second apart, so the fold only
                // comes on the player's own turn.
                for (int i = 0; i < 40 && !TwentyEightTests.MyTurn(); i++) run.Do("wait 0.5");
                run.Do("press _28Buttons.FoldButton", "wait 0.5", "click Table/back", "wait 3");
                run.Do("press MainLeftTopUI.OnPress28PointHandler", "press PopUp28PointUI.OnPress28Point1Handler", "wait 1");
                for (int i = 0; i < 40 && !TwentyEightTests.MyTurn(); i++) run.Do("wait 0.5");
                // The first table plays at 5 and the second at 100, so 5 shows the new seat took
                // the first table's stake.
                Assert.Equal(5, TwentyEightClient.instance.stake);
            }
        }
    }
}
