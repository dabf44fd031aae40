/*
 * Records the chosen cue as the one in use and tells whichever cue screen is open to show the
 * change.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The cue in use is now the one of ReqChangeCue.
    /// </summary>
    public class RltChangeCue : RltProtocolBase
    {
        private int cueID;

        public RltChangeCue()
        {
        }

        public int CueID
        {
            get
            {
                return cueID;
            }

            set
            {
                cueID = value;
            }
        }

        public override void handler()
        {
            PlayerDataManager.Instance.currRoledata.userbase.UsingCue = cueID;
            // The shop takes priority: if both screens are open, only ShopCuesUI is refreshed, and
            // with neither open only the stored cue id changes.
            if (UIManager.Instance.ContainsUI("ShopCuesUI"))
            {
                (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).RefreshCuesChange(cueID);
            }
            else if (UIManager.Instance.ContainsUI("GameSceneToCuesUI"))
            {
                (UIManager.Instance.GetUI("GameSceneToCuesUI") as GameSceneToCuesUI).RefreshCuesChange(cueID);
            }
        }
    }
}
