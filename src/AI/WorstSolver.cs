/*
 * Always returns a plan, aimed at the target with the smallest squared distance from the cue ball,
 * at force 0.45, with Pocket left at -1.
 */
using UnityEngine;

namespace AI
{
    /// <summary>The last resort: straight at the nearest target, with a middling force.</summary>
    public class WorstSolver : AiLogicSolver
    {
        public WorstSolver(AIBase ai) : base(ai)
        {
        }

        public override ShotPlan Solve()
        {
            PoolBall nearest = null;
            float best = float.MaxValue;
            foreach (PoolBall target in ai.Targets)
            {
                // Squared distances order the targets the same as distances, without a square
                // root.
                float d = (target.PhysicsPosition - Cue.PhysicsPosition).sqrMagnitude;
                if (d < best)
                {
                    best = d;
                    nearest = target;
                }
            }
            ShotPlan plan = new ShotPlan();
            // With no targets, nearest stays null and the shot goes along Vector3.right.
            Vector3 direction = nearest != null ? nearest.PhysicsPosition - Cue.PhysicsPosition : Vector3.right;
            direction.y = 0f;
            plan.Direction = direction.normalized;
            plan.Force = 0.45f;
            return plan;
        }
    }
}
