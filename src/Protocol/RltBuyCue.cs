/*
 * On a successful purchase it builds a CueAsset for the bought id, adds it to the player's cues
 * and hands it to NewTimeLimitCue. It then updates the open cue shop and reloads the coin balance
 * from the server. A failed purchase is only logged with the cue id.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The result of buying a cue (ReqBuyCue): the cue joins the player's cues.
    /// </summary>
    public class RltBuyCue : RltProtocolBase
    {
        private bool success;
        private int cueID;

        public RltBuyCue()
        {
        }

        public bool Success
        {
            get
            {
                return success;
            }

            set
            {
                success = value;
            }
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
            if (!success)
            {
                LogHelper.Instance.Log("BuyCue failed: " + cueID);
                return;
            }
            CueAsset cue = new CueAsset();
            cue.Id = cueID;
            // The server's clock, not the device's, stamps when the cue was got.
            cue.GotTime = TimeManager.Instance.ServerTime;
            cue.UsedTimes = 0;
            PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Add(cue);
            NewTimeLimitCue.Instance.WhenBuyCue(cue);
            // The open cue shop lists the cue as owned, and its counters follow the price taken
            // on the server.
            if (UIManager.Instance.ContainsUI("ShopCuesUI"))
            {
                ShopCuesUI shop = UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI;
                shop.OwnedCues.CuesList.Add(cue);
                // The same CueAsset object now sits in both the player's list and the shop's owned
                // list; the page being viewed is redrawn with the changed list.
                shop.ChangePage(shop.currentPage, true);
            }
            PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
            {
                // The shop is checked again inside the callback because the load finishes later
                // and the shop may have closed by then; the refresh passes the reloaded coins and
                // cash.
                if (UIManager.Instance.ContainsUI("ShopCuesUI"))
                {
                    (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
                }
            }, null);
        }
    }
}
