/*
 * Checks a player whose every treasure cue already has three fragments. Opening one chest must
 * bring exactly one of those cues to four fragments, and after a restart that count must remain
 * and the cue must appear once among the player's cues.
 */
using System.Linq;
using PlayerIOClient;
using Xunit;

namespace Game.Tests
{
    public class CueTests
    {
        [Fact]
        public void AChestsFourthFragmentOfACueGivesTheCueForGood()
        {
            using (GameRun run = new GameRun())
            {
                LobbyTests.ServerKeeps(run, "PlayerCoinsAssets", LobbyTests.Guest, new DatabaseObject().Set("Coins", 0L).Set("Cash", 0).Set("Box", 1)
                    .Set("Score", 0).Set("SevenSignCount", 0));
                int[] treasures = JsonManager.Instance.cuesShopConfigure.TreasureTabID.ToArray();
                DatabaseObject frags = new DatabaseObject();
                // Each treasure cue starts at three, so the single fragment from the box makes
                // exactly one cue reach four, and the Single lookup below picks that cue out.
                foreach (int id in treasures) frags.Set(id.ToString(), 3);
                LobbyTests.ServerKeeps(run, "PlayerCueFrags", LobbyTests.Guest, frags);
                LobbyTests.LogIn(run);
                run.Do("press MainLeftBottomUI.OnPressTreasurehandler", "wait 1", "press OpenBoxUI.OnPressOpenBoxHandler", "wait 5");
                int cue = treasures.Single(id => CueFragsManager.Instance.GetFragsNumber(id) == 4);

                // The next start finds the fragments counted and the cue among the player's cues.
                run.Start();
                run.Do("wait 5");
                Assert.Equal(4, CueFragsManager.Instance.GetFragsNumber(cue));
                Assert.Single(PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList, c => c.Id == cue);
            }
        }
    }
}
