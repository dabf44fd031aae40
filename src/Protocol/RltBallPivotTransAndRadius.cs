/*
 * Carries the other player's cue-ball hit point as three coordinates and a radius. When handled,
 * the coordinates become one Vector3 passed to DataManager.SetBallPivotTransFromServer, and the
 * radius is stored in DataManager.BallPivotRadius.
 */
using UnityEngine;

namespace Protocol
{
    /// <summary>
    /// The other player's hit point on the cue ball (SyncBallPivotTransAndRadius).
    /// </summary>
    public class RltBallPivotTransAndRadius : RltProtocolBase
    {
        private float x;
        private float y;
        private float z;
        private float radius;

        public RltBallPivotTransAndRadius()
        {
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

        public float Radius
        {
            get
            {
                return radius;
            }

            set
            {
                radius = value;
            }
        }

        /// <summary>
        /// Applies both values to DataManager with no check on their range. A message whose fields
        /// were never set sends the point (0, 0, 0) and a radius of 0, the field defaults.
        /// </summary>
        public override void handler()
        {
            DataManager.Instance.SetBallPivotTransFromServer(new Vector3(x, y, z));
            DataManager.Instance.BallPivotRadius = radius;
        }
    }
}
