/*
 * When no target can be struck along a clear straight path, aims the cue ball at the point Mirror
 * gives for each target and cushion index. It keeps the nearest such point whose two legs through
 * BouncePoint are clear.
 */
using UnityEngine;

namespace AI
{
    /// <summary>
    /// Out of a snooker: when no target can be hit straight, the cue ball goes off one cushion
    /// onto one, firmly enough to reach a cushion after.
    /// </summary>
    public class UnlockSnookerSolver : AiLogicSolver
    {
        public UnlockSnookerSolver(AIBase ai) : base(ai)
        {
        }

        public override ShotPlan Solve()
        {
            Vector3 cue = Cue.PhysicsPosition;
            foreach (PoolBall target in ai.Targets)
            {
                // One clear straight line to any target is enough to return null at once.
                if (PoolPhysics.PathClear(Balls, cue, target.PhysicsPosition, Cue, target)) return null;
            }
            ShotPlan best = null;
            foreach (PoolBall target in ai.Targets)
            {
                for (int cushion = 0; cushion < 4; cushion++)
                {
                    Vector3 mirrored = Mirror(target.PhysicsPosition, cushion);
                    Vector3 bounce = BouncePoint(cue, mirrored, cushion);
                    if (!PoolPhysics.PathClear(Balls, cue, bounce, Cue, null)) continue;
                    if (!PoolPhysics.PathClear(Balls, bounce, target.PhysicsPosition, Cue, target)) continue;
                    Vector3 toMirror = mirrored - cue;
                    toMirror.y = 0f;
                    // The score falls with the distance to the mirrored point, so the shortest
                    // clear kick wins.
                    float score = 1f / (toMirror.magnitude + 0.2f);
                    if (best == null || score > best.Score)
                    {
                        best = new ShotPlan();
                        best.Direction = toMirror.normalized;
                        // The force is 0.25 plus 0.15 per unit, capped at 0.8: 2 units give 0.55,
                        // while 4 units would give 0.85 and are held to 0.8.
                        best.Force = Mathf.Clamp(0.25f + toMirror.magnitude * 0.15f, 0.25f, 0.8f);
                        best.Score = score;
                    }
                }
            }
            return best;
        }
    }
}
