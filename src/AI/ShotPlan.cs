using UnityEngine;

namespace AI
{
    /// <summary>A shot the AI means to play: the aim, the force, the cue's pivot and slope, and the pocket aimed at.</summary>
    public class ShotPlan
    {
        public Vector3 Direction;
        public float Force;
        public Vector2 Pivot;
        public float Slope;
        public int Pocket = -1;

        /// <summary>How good the shot looks (higher is better).</summary>
        public float Score;
    }
}
