/*
 * Plays a snooker match offline, forfeits it through the give-up confirmation, and presses rematch
 * on the end screen. The new match must not be over, its end screen must be gone, and the aiming
 * fine-tune control must be active.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class RematchTests
    {
        [Fact]
        public void AnOfflineRematchOpensTheNewGameWithoutTheLastOnesEndScreen()
        {
            using (GameRun run = new GameRun())
            {
                // Offline snooker, given up at once: the end screen's rematch button starts again.
                run.Do("press LoginUI.OnpressOfflineHanler", "wait 1", "press PopupOfflineUI.OnpressSnookerOffline", "wait 5",
                    "press GiveUpBtnUI.GoToGameOver", "wait 1", "press WarnningUI.OnPressSureHandler", "wait 5");
                Assert.True(UIManager.Instance.ContainsUI("BattleEndUI"));
                run.Do("click BattleEndUI/RematchObj", "wait 5");
                Assert.False(NewGameManager.Instance.GameOver);
                Assert.False(UIManager.Instance.ContainsUI("BattleEndUI"));
                // The active AngleFinetune control shows that the new match is waiting for the
                // player's aim.
                Assert.True(UIManager.Instance.GetUI("AngleFinetune").gameObject.activeSelf);
            }
        }
    }
}
