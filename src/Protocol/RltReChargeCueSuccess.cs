/*
 * Applies a successful cue recharge: the owned cue's use count goes back to zero, and the open cue
 * screen and the table's cue controller reload their cue assets from the server.
 */
using PlayerIOClient;
using UnityEngine;

namespace Protocol
{
    public class RltReChargeCueSuccess : RltProtocolBase
    {
        private int cueIndex;

        public RltReChargeCueSuccess()
        {
        }

        public int CueIndex
        {
            get
            {
                return cueIndex;
            }

            set
            {
                cueIndex = value;
            }
        }

        public override void handler()
        {
            // cueIndex is a position in the owned cue list, not a cue ID; the configuration is
            // then looked up by that cue's Id.
            PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[cueIndex].UsedTimes = 0;
            CueConfigure targetConf = JsonManager.Instance.findCueByID(PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList[cueIndex].Id);
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.ChangeCoinsCashInClient(0, 0);
            // Only one cue screen is refreshed: ShopCuesUI when it is open, otherwise
            // GameSceneToCuesUI.
            if (UIManager.Instance.ContainsUI("ShopCuesUI"))
            {
                (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).RefreshCuesCharge(targetConf.ID);

                (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).OwnedCues.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
                {
                });
            }
            else if (UIManager.Instance.ContainsUI("GameSceneToCuesUI"))
            {
                (UIManager.Instance.GetUI("GameSceneToCuesUI") as GameSceneToCuesUI).RefreshCuesCharge(targetConf.ID);
                (UIManager.Instance.GetUI("GameSceneToCuesUI") as GameSceneToCuesUI).OwnedCues.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
                {
                });
            }
            // The table's cue controller exists only while a table is set up; it reloads its own
            // cue assets with an empty callback.
            if (NewGameManager.Instance.m_kTableController != null)
            {
                NewGameManager.Instance.m_kTableController.CueController.cuesAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
                {

                });
            }


        }
    }
}
