/*
 * Passes the other player's cue force either to the force bar, when CueForceUI is open, or
 * straight to DataManager.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The other player's cue force (SyncCueForceValue); the force bar eases to it.
    /// </summary>
    public class RltCueForceValue : RltProtocolBase
    {
        private float cueForceValue;

        public RltCueForceValue()
        {
        }

        public float CueForceValue
        {
            get
            {
                return cueForceValue;
            }

            set
            {
                cueForceValue = value;
            }
        }

        public override void handler()
        {
            // Exactly one of the two receivers gets the value; DataManager is called here only
            // when the bar is not open.
            if (UIManager.Instance.ContainsUI("CueForceUI"))
            {
                (UIManager.Instance.GetUI("CueForceUI") as CueForceUI).SetCueForceFromServer(cueForceValue);
            }
            else
            {
                DataManager.Instance.SetForceValueFromServer(cueForceValue);
            }
        }
    }
}
