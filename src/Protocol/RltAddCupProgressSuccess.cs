/*
 * Confirms cup progress from the server. Handling only writes the cup id and progress to the log,
 * so no player data or screen changes here.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The server has counted progress on a cup.
    /// </summary>
    public class RltAddCupProgressSuccess : RltProtocolBase
    {
        private int cupID;
        private int progress;

        public RltAddCupProgressSuccess()
        {
        }

        public int CupID
        {
            get
            {
                return cupID;
            }

            set
            {
                cupID = value;
            }
        }

        public int Progress
        {
            get
            {
                return progress;
            }

            set
            {
                progress = value;
            }
        }

        public override void handler()
        {
            // This is only a log line: cup 3 at progress 5 logs "cup 3 progress 5". The values are
            // not kept after the handler returns.
            LogHelper.Instance.Log("cup " + cupID + " progress " + progress);
        }
    }
}
