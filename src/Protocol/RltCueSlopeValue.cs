/*
 * Hands the other player's cue slope to DataManager.SetSlopeValueFromServer as received, with no
 * range check and regardless of which screens are open.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The other player's cue slope (SyncCueSlopeValue).
    /// </summary>
    public class RltCueSlopeValue : RltProtocolBase
    {
        private float cueSlopeValue;

        public RltCueSlopeValue()
        {
        }

        public float CueSlopeValue
        {
            get
            {
                return cueSlopeValue;
            }

            set
            {
                cueSlopeValue = value;
            }
        }

        public override void handler()
        {
            DataManager.Instance.SetSlopeValueFromServer(cueSlopeValue);
        }
    }
}
