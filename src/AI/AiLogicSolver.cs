using System.Collections.Generic;
using UnityEngine;

namespace AI
{
    /// <summary>One way for the AI to find a shot; the AI tries its solvers in order.</summary>
    public abstract class AiLogicSolver
    {
        protected readonly AIBase ai;

        protected AiLogicSolver(AIBase ai)
        {
            this.ai = ai;
        }

        /// <summary>A shot, or null when this way finds none (a solver may also just place the cue ball).</summary>
        public abstract ShotPlan Solve();

        protected static TableController Table
        {
            get { return NewGameManager.Instance.m_kTableController; }
        }

        protected static List<PoolBall> Balls
        {
            get { return Table.AllBallsList; }
        }

        protected static PoolBall Cue
        {
            get { return Table.CueBall; }
        }

        /// <summary>Where the cue ball must touch the object ball to send it along the direction.</summary>
        protected static Vector3 Ghost(Vector3 objectBall, Vector3 direction)
        {
            return objectBall - direction.normalized * (2f * PoolPhysics.BallRadius);
        }

        /// <summary>
        /// The force that sends the object ball over the distance after a cut of the angle (cos),
        /// with the cue ball travelling cueDistance first; a little extra so it drops.
        /// </summary>
        protected static float ForceFor(float cueDistance, float objectDistance, float cos)
        {
            float a = PoolPhysics.RollingFriction;
            float objectSpeed = Mathf.Sqrt(2f * a * objectDistance) + 0.5f;
            float contactSpeed = objectSpeed / Mathf.Max(0.2f, cos * (1f + PoolPhysics.BallRestitution) * 0.5f);
            float launch = Mathf.Sqrt(contactSpeed * contactSpeed + 2f * a * cueDistance);
            return Mathf.Clamp((launch - NewCueController.MinSpeed) / (NewCueController.MaxSpeed - NewCueController.MinSpeed), 0.12f, 1f);
        }

        /// <summary>A pocket's mouth point, a little inside the table so the path check is fair.</summary>
        protected static Vector3 PocketAim(int hole)
        {
            Vector3 p = PoolPhysics.Pockets[hole];
            return new Vector3(p.x * 0.985f, 0f, p.z * 0.97f);
        }

        /// <summary>The best direct shot on the targets from where the cue ball stands, or null.</summary>
        protected ShotPlan BestPot(Vector3 cuePosition, float maxCutDegrees)
        {
            ShotPlan best = null;
            foreach (PoolBall target in ai.Targets)
            {
                for (int hole = 0; hole < PoolPhysics.Pockets.Length; hole++)
                {
                    if (ai.OnlyHole >= 0 && hole != ai.OnlyHole) continue;
                    Vector3 pocket = PocketAim(hole);
                    Vector3 toPocket = pocket - target.PhysicsPosition;
                    toPocket.y = 0f;
                    Vector3 ghost = Ghost(target.PhysicsPosition, toPocket);
                    ghost.y = cuePosition.y;
                    Vector3 toGhost = ghost - cuePosition;
                    toGhost.y = 0f;
                    if (toGhost.magnitude < 0.001f) continue;
                    float cos = Vector3.Dot(toGhost.normalized, toPocket.normalized);
                    if (cos < Mathf.Cos(maxCutDegrees * Mathf.Deg2Rad)) continue;
                    if (!PoolPhysics.PathClear(Balls, cuePosition, ghost, Cue, target)) continue;
                    if (!PoolPhysics.PathClear(Balls, target.PhysicsPosition, pocket, target, Cue)) continue;
                    float score = cos * cos / (toGhost.magnitude + toPocket.magnitude + 0.2f);
                    if (best == null || score > best.Score)
                    {
                        best = new ShotPlan();
                        best.Direction = toGhost.normalized;
                        best.Force = ForceFor(toGhost.magnitude, toPocket.magnitude, cos);
                        best.Pocket = hole;
                        best.Score = score;
                    }
                }
            }
            return best;
        }

        /// <summary>The point mirrored across the cushion line (0..3: +x, -x, +z, -z), for banks and kicks.</summary>
        protected static Vector3 Mirror(Vector3 p, int cushion)
        {
            float lx = PoolPhysics.HalfLength - PoolPhysics.BallRadius;
            float lz = PoolPhysics.HalfWidth - PoolPhysics.BallRadius;
            switch (cushion)
            {
                case 0: return new Vector3(2f * lx - p.x, p.y, p.z);
                case 1: return new Vector3(-2f * lx - p.x, p.y, p.z);
                case 2: return new Vector3(p.x, p.y, 2f * lz - p.z);
                default: return new Vector3(p.x, p.y, -2f * lz - p.z);
            }
        }

        /// <summary>Where the straight line from a to the mirrored point crosses the cushion line.</summary>
        protected static Vector3 BouncePoint(Vector3 a, Vector3 mirrored, int cushion)
        {
            float lx = PoolPhysics.HalfLength - PoolPhysics.BallRadius;
            float lz = PoolPhysics.HalfWidth - PoolPhysics.BallRadius;
            float t;
            if (cushion < 2)
            {
                float x = cushion == 0 ? lx : -lx;
                t = (x - a.x) / (mirrored.x - a.x);
            }
            else
            {
                float z = cushion == 2 ? lz : -lz;
                t = (z - a.z) / (mirrored.z - a.z);
            }
            return a + (mirrored - a) * Mathf.Clamp01(t);
        }
    }
}
