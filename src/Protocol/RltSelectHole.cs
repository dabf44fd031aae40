/*
 * Applies the chosen pocket from the server: the shot flag is cleared and the matching pocket on
 * the table is selected.
 */
using UnityEngine;

namespace Protocol
{
    public class RltSelectHole : RltProtocolBase
    {
        private int holeID;
        public RltSelectHole()
        {
        }

        public int HoleID
        {
            get
            {
                return holeID;
            }

            set
            {
                holeID = value;
            }
        }

        public override void handler()
        {
            NewGameManager.Instance.Shoted = false;
            // Skipped without error when there is no table or pocket array or holeID is past the
            // array's end; Shoted is cleared either way.
            if (NewGameManager.Instance.m_kTableController != null &&
                NewGameManager.Instance.m_kTableController.selectBags != null &&
                NewGameManager.Instance.m_kTableController.selectBags.Length > holeID)
            {
                NewGameManager.Instance.m_kTableController.selectBags[holeID].SelectIt();
            }
        }
    }
}
