using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The result of a match search: its entry fee, and 'Faild' when no opponent was found.
    /// </summary>
    public class RltSingleRoomMatchResult : RltProtocolBase
    {
        private long entryFee;
        private string rlt;

        public RltSingleRoomMatchResult()
        {
        }

        public long EntryFee
        {
            get
            {
                return entryFee;
            }

            set
            {
                entryFee = value;
            }
        }

        public string Rlt
        {
            get
            {
                return rlt;
            }

            set
            {
                rlt = value;
            }
        }

        public override void handler()
        {
            if (!UIManager.Instance.ContainsUI("RoleMatchingUI"))
            {
                return;
            }
            // "Faild" ends the search; otherwise the pot shows the fee of the matched room.
            if (rlt == "Faild")
            {
                UIManager.Instance.DestroyUI("RoleMatchingUI");
                PlayerIORoomSessionManager.Instance.Disconnect();
            }
            else
            {
                (UIManager.Instance.GetUI("RoleMatchingUI") as RoleMatchingUI).SetEntryFee(entryFee);
            }
        }
    }
}
