/*
 * With the cue ball in hand, tries spots 0.10 to 0.30 behind each ghost point, along the
 * target-to-pocket line, for every target and pocket. It moves the cue ball to the best spot that
 * is free, has clear paths to the ghost and from target to pocket, and, in snooker, lies in the D.
 */
using UnityEngine;

namespace AI
{
    /// <summary>
    /// With the cue ball in hand, places it for the easiest straight pot it can find (in the D in
    /// snooker); it plays no shot itself, the next solvers shoot from there.
    /// </summary>
    public class SnookerMoveWhiteBallSolver : AiLogicSolver
    {
        public SnookerMoveWhiteBallSolver(AIBase ai) : base(ai)
        {
        }

        public override ShotPlan Solve()
        {
            if (!ai.BallInHand) return null;
            Vector3 bestSpot = Cue.PhysicsPosition;
            float bestScore = -1f;
            foreach (PoolBall target in ai.Targets)
            {
                for (int hole = 0; hole < PoolPhysics.Pockets.Length; hole++)
                {
                    Vector3 toPocket = PocketAim(hole) - target.PhysicsPosition;
                    toPocket.y = 0f;
                    Vector3 ghost = Ghost(target.PhysicsPosition, toPocket);
                    for (int step = 2; step <= 6; step++)
                    {
                        Vector3 spot = ghost - toPocket.normalized * (0.05f * step);
                        spot.y = Cue.PhysicsPosition.y;
                        if (Table.IsSnooker && !TableController.InD(spot)) continue;
                        if (!PoolPhysics.IsFree(Balls, spot, Cue)) continue;
                        if (!PoolPhysics.PathClear(Balls, spot, ghost, Cue, target)) continue;
                        if (!PoolPhysics.PathClear(Balls, target.PhysicsPosition, PocketAim(hole), target, Cue)) continue;
                        // Shorter target-to-pocket and cue-to-ghost distances score higher. With
                        // toPocket 0.5, the score is 1/0.6 (about 1.67) at step 2 and 1/0.8 = 1.25
                        // at step 6.
                        float score = 1f / (toPocket.magnitude + 0.05f * step);
                        if (score > bestScore)
                        {
                            bestScore = score;
                            bestSpot = spot;
                        }
                    }
                }
            }
            // Every accepted score is positive, so the -1 start leaves the ball where it is when
            // no spot passed.
            if (bestScore > 0f) Table.MoveWhiteBall(bestSpot);
            // Always null, whether the ball was moved or not.
            return null;
        }
    }
}
