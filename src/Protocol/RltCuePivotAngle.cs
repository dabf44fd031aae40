/*
 * Sets the cue's local Euler angles on the table to the three received values. The Vector3
 * constructor lets a message be filled from angles already in hand.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The other player's cue angles (SyncCuePivotAngles); against the AI the player's own are
    /// replayed through it.
    /// </summary>
    public class RltCuePivotAngle : RltProtocolBase
    {
        private float x;
        private float y;
        private float z;

        public RltCuePivotAngle()
        {
        }

        /// <summary>
        /// Vector3 is a struct, so its components are copied, and a later change to the caller's
        /// vector does not reach this message.
        /// </summary>
        public RltCuePivotAngle(Vector3 angles)
        {
            x = angles.x;
            y = angles.y;
            z = angles.z;
        }

        public float X
        {
            get
            {
                return x;
            }

            set
            {
                x = value;
            }
        }

        public float Y
        {
            get
            {
                return y;
            }

            set
            {
                y = value;
            }
        }

        public float Z
        {
            get
            {
                return z;
            }

            set
            {
                z = value;
            }
        }

        public override void handler()
        {
            // Both the table controller and its cue controller are checked, so an angle that
            // arrives before the table or the cue exists is dropped, not kept for later.
            if (NewGameManager.Instance.m_kTableController == null || NewGameManager.Instance.m_kTableController.CueController == null)
            {
                return;
            }
            NewGameManager.Instance.m_kTableController.CueController.transform.localEulerAngles = new Vector3(x, y, z);
        }
    }
}
