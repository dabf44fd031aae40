/*
 * Searches every target, every pocket (or only ai.OnlyHole when it is set) and the four cushion
 * indices for a one-cushion shot, keeping the best-scored plan. A candidate needs three clear legs
 * (target to bounce, bounce to pocket, cue to ghost) and a cut of at most 60 degrees.
 */
using UnityEngine;

namespace AI
{
    /// <summary>A bank: the target ball off one cushion into a pocket, when no straight pot is on.</summary>
    public class MagicShotSolver : AiLogicSolver
    {
        public MagicShotSolver(AIBase ai) : base(ai)
        {
        }

        public override ShotPlan Solve()
        {
            ShotPlan best = null;
            Vector3 cue = Cue.PhysicsPosition;
            foreach (PoolBall target in ai.Targets)
            {
                for (int hole = 0; hole < PoolPhysics.Pockets.Length; hole++)
                {
                    // A negative OnlyHole lets every pocket through.
                    if (ai.OnlyHole >= 0 && hole != ai.OnlyHole) continue;
                    Vector3 pocket = PocketAim(hole);
                    for (int cushion = 0; cushion < 4; cushion++)
                    {
                        Vector3 mirrored = Mirror(pocket, cushion);
                        Vector3 toMirror = mirrored - target.PhysicsPosition;
                        toMirror.y = 0f;
                        Vector3 bounce = BouncePoint(target.PhysicsPosition, mirrored, cushion);
                        if (!PoolPhysics.PathClear(Balls, target.PhysicsPosition, bounce, target, Cue)) continue;
                        if (!PoolPhysics.PathClear(Balls, bounce, pocket, target, Cue)) continue;
                        Vector3 ghost = Ghost(target.PhysicsPosition, toMirror);
                        ghost.y = cue.y;
                        Vector3 toGhost = ghost - cue;
                        toGhost.y = 0f;
                        float cos = Vector3.Dot(toGhost.normalized, toMirror.normalized);
                        // A cos below 0.5 means an angle of over 60 degrees between the cue's path
                        // to the ghost and the target's path toward the mirrored point.
                        if (cos < 0.5f) continue;
                        if (!PoolPhysics.PathClear(Balls, cue, ghost, Cue, target)) continue;
                        // Short, full shots score highest. With cos 1 and both distances 1, the
                        // score is 0.5 / 2.2, about 0.23; with cos 0.5 it is 0.125 / 2.2, about
                        // 0.06.
                        float score = cos * cos * 0.5f / (toGhost.magnitude + toMirror.magnitude + 0.2f);
                        if (best == null || score > best.Score)
                        {
                            best = new ShotPlan();
                            best.Direction = toGhost.normalized;
                            // The target's distance is divided by CushionRestitution before
                            // ForceFor sees it.
                            best.Force = ForceFor(toGhost.magnitude, toMirror.magnitude / PoolPhysics.CushionRestitution, cos);
                            best.Pocket = hole;
                            best.Score = score;
                        }
                    }
                }
            }
            // Null when no combination passes every check.
            return best;
        }
    }
}
