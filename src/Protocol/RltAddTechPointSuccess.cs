using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The technology points of ReqAddTechPoint are added to the track at Index.
    /// </summary>
    public class RltAddTechPointSuccess : RltProtocolBase
    {
        private int index;
        private int value;

        public RltAddTechPointSuccess()
        {
        }

        public int Index
        {
            get
            {
                return index;
            }

            set
            {
                index = value;
            }
        }

        public int Value
        {
            get
            {
                return value;
            }

            set
            {
                this.value = value;
            }
        }

        public override void handler()
        {
            // The points were spent on the server; the player's technology is read again, and the
            // open technology screen shows it.
            PlayerDataManager.Instance.currRoledata.playerTechAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
            {
                if (UIManager.Instance.ContainsUI("TechnologyUI"))
                {
                    (UIManager.Instance.GetUI("TechnologyUI") as TechnologyUI).Refresh();
                }
            }, null);
        }
    }
}
