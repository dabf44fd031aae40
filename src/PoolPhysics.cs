using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The game's own ball physics, plain and deterministic: balls roll and slow down on the cloth,
/// hit each other and the cushions, and drop into the six pockets. The table lies on x (length)
/// and z (width), centred on the origin; every step is a fixed time, so the same shot from the
/// same layout gives the same result on every device.
/// </summary>
public class PoolPhysics
{
    public const float HalfLength = 1.27f;
    public const float HalfWidth = 0.635f;
    public const float BallRadius = 0.028575f;

    /// <summary>Slowing of a rolling ball, in units a second per second.</summary>
    public const float RollingFriction = 0.9f;
    public const float BallRestitution = 0.95f;
    public const float CushionRestitution = 0.75f;
    public const float SleepSpeed = 0.01f;
    public const float StepTime = 1f / 600f;

    /// <summary>Pocket centres, by hole id: 0..2 along +z from -x to +x, 3..5 along -z.</summary>
    public static readonly Vector3[] Pockets =
    {
        new Vector3(-HalfLength - 0.01f, 0f, HalfWidth + 0.01f),
        new Vector3(0f, 0f, HalfWidth + 0.025f),
        new Vector3(HalfLength + 0.01f, 0f, HalfWidth + 0.01f),
        new Vector3(-HalfLength - 0.01f, 0f, -HalfWidth - 0.01f),
        new Vector3(0f, 0f, -HalfWidth - 0.025f),
        new Vector3(HalfLength + 0.01f, 0f, -HalfWidth - 0.01f),
    };

    const float CornerCapture = 0.07f;
    const float SideCapture = 0.065f;
    const float CornerMouth = 0.065f;
    const float SideMouth = 0.05f;

    /// <summary>The cue ball touched this ball first (called once a shot).</summary>
    public Action<PoolBall> OnFirstHit;

    /// <summary>A ball hit a cushion.</summary>
    public Action<PoolBall> OnCushion;

    /// <summary>A ball dropped into a pocket (the hole id is on the ball).</summary>
    public Action<PoolBall> OnPocket;

    bool firstHitDone;

    /// <summary>Starts a shot: the cue ball leaves with this speed, spin and bend.</summary>
    public void Strike(PoolBall cueBall, Vector3 velocity, Vector2 spin, float masse)
    {
        firstHitDone = false;
        cueBall.Velocity = new Vector3(velocity.x, 0f, velocity.z);
        cueBall.Spin = spin;
        cueBall.Masse = masse;
    }

    public static bool AllAsleep(List<PoolBall> balls)
    {
        for (int i = 0; i < balls.Count; i++)
        {
            if (balls[i].IsMoving) return false;
        }
        return true;
    }

    /// <summary>Runs the table for one fixed step.</summary>
    public void Step(List<PoolBall> balls)
    {
        float dt = StepTime;
        for (int i = 0; i < balls.Count; i++)
        {
            PoolBall b = balls[i];
            if (!b.IsMoving) continue;
            Vector3 v = b.Velocity;
            float speed = v.magnitude;
            if (b.Masse > 0f && b.Spin.x != 0f && speed > 0f)
            {
                // A raised cue with side spin bends the path to the side of the spin.
                Vector3 side = new Vector3(-v.z, 0f, v.x) / speed;
                v += side * (b.Spin.x * b.Masse * 2f * dt);
                b.Spin.x *= 1f - 1.5f * dt;
            }
            float slow = RollingFriction * dt;
            if (speed <= slow || speed < SleepSpeed)
            {
                b.Velocity = Vector3.zero;
                b.Spin = Vector2.zero;
                continue;
            }
            v -= v / speed * slow;
            b.Velocity = v;
            b.PhysicsPosition = new Vector3(b.PhysicsPosition.x + v.x * dt, b.PhysicsPosition.y, b.PhysicsPosition.z + v.z * dt);
        }
        Collide(balls);
        for (int i = 0; i < balls.Count; i++)
        {
            if (!balls[i].ballIsOut) Cushions(balls[i]);
        }
    }

    void Collide(List<PoolBall> balls)
    {
        float d2min = 4f * BallRadius * BallRadius;
        for (int i = 0; i < balls.Count; i++)
        {
            PoolBall a = balls[i];
            if (a.ballIsOut) continue;
            for (int j = i + 1; j < balls.Count; j++)
            {
                PoolBall b = balls[j];
                if (b.ballIsOut) continue;
                if (!a.IsMoving && !b.IsMoving) continue;
                float dx = b.PhysicsPosition.x - a.PhysicsPosition.x;
                float dz = b.PhysicsPosition.z - a.PhysicsPosition.z;
                float dist2 = dx * dx + dz * dz;
                if (dist2 >= d2min || dist2 < 1e-12f) continue;
                float dist = (float)Math.Sqrt(dist2);
                float nx = dx / dist, nz = dz / dist;
                float approach = (a.Velocity.x - b.Velocity.x) * nx + (a.Velocity.z - b.Velocity.z) * nz;
                // Pushes the two apart so they only touch.
                float push = (2f * BallRadius - dist) * 0.5f;
                a.PhysicsPosition = new Vector3(a.PhysicsPosition.x - nx * push, a.PhysicsPosition.y, a.PhysicsPosition.z - nz * push);
                b.PhysicsPosition = new Vector3(b.PhysicsPosition.x + nx * push, b.PhysicsPosition.y, b.PhysicsPosition.z + nz * push);
                if (approach <= 0f) continue;
                Vector3 cueDirection = Vector3.zero;
                PoolBall cue = a.ID == 0 ? a : (b.ID == 0 ? b : null);
                if (cue != null) cueDirection = cue.Velocity.normalized;
                float impulse = approach * (1f + BallRestitution) * 0.5f;
                a.Velocity = new Vector3(a.Velocity.x - nx * impulse, 0f, a.Velocity.z - nz * impulse);
                b.Velocity = new Vector3(b.Velocity.x + nx * impulse, 0f, b.Velocity.z + nz * impulse);
                if (cue != null && !firstHitDone)
                {
                    firstHitDone = true;
                    // Follow carries the cue ball on after the object ball, draw brings it back.
                    cue.Velocity += cueDirection * cue.Spin.y;
                    cue.Spin.y = 0f;
                    if (OnFirstHit != null) OnFirstHit(cue == a ? b : a);
                }
            }
        }
    }

    void Cushions(PoolBall b)
    {
        Vector3 p = b.PhysicsPosition;
        for (int h = 0; h < Pockets.Length; h++)
        {
            float capture = (h == 1 || h == 4) ? SideCapture : CornerCapture;
            float dx = p.x - Pockets[h].x, dz = p.z - Pockets[h].z;
            if (dx * dx + dz * dz < capture * capture)
            {
                Pocket(b, h);
                return;
            }
        }
        float maxX = HalfLength - BallRadius, maxZ = HalfWidth - BallRadius;
        bool cornerZone = Math.Abs(p.z) > HalfWidth - CornerMouth;
        bool mouthX = Math.Abs(p.x) > HalfLength - CornerMouth || Math.Abs(p.x) < SideMouth;
        if (Math.Abs(p.x) > maxX)
        {
            if (cornerZone)
            {
                if (Math.Abs(p.x) > HalfLength + BallRadius) Pocket(b, Nearest(p));
                return;
            }
            float sign = Math.Sign(p.x);
            b.PhysicsPosition = new Vector3(sign * (2f * maxX - Math.Abs(p.x)), p.y, p.z);
            b.Velocity = new Vector3(-b.Velocity.x * CushionRestitution, 0f, b.Velocity.z * 0.95f + b.Spin.x * 0.5f * sign);
            b.Spin.x *= 0.5f;
            if (OnCushion != null) OnCushion(b);
        }
        else if (Math.Abs(p.z) > maxZ)
        {
            if (mouthX)
            {
                if (Math.Abs(p.z) > HalfWidth + BallRadius) Pocket(b, Nearest(p));
                return;
            }
            float sign = Math.Sign(p.z);
            b.PhysicsPosition = new Vector3(p.x, p.y, sign * (2f * maxZ - Math.Abs(p.z)));
            b.Velocity = new Vector3(b.Velocity.x * 0.95f - b.Spin.x * 0.5f * sign, 0f, -b.Velocity.z * CushionRestitution);
            b.Spin.x *= 0.5f;
            if (OnCushion != null) OnCushion(b);
        }
    }

    static int Nearest(Vector3 p)
    {
        int best = 0;
        float bestD = float.MaxValue;
        for (int h = 0; h < Pockets.Length; h++)
        {
            float d = (p - Pockets[h]).sqrMagnitude;
            if (d < bestD)
            {
                bestD = d;
                best = h;
            }
        }
        return best;
    }

    void Pocket(PoolBall b, int hole)
    {
        b.ballIsOut = true;
        b.HoleID = hole;
        b.Velocity = Vector3.zero;
        b.Spin = Vector2.zero;
        b.PhysicsPosition = new Vector3(Pockets[hole].x, b.PhysicsPosition.y, Pockets[hole].z);
        if (OnPocket != null) OnPocket(b);
    }

    /// <summary>Whether a ball could stand at this point: on the cloth and clear of the others.</summary>
    public static bool IsFree(List<PoolBall> balls, Vector3 p, PoolBall except)
    {
        if (Math.Abs(p.x) > HalfLength - BallRadius || Math.Abs(p.z) > HalfWidth - BallRadius) return false;
        for (int i = 0; i < balls.Count; i++)
        {
            PoolBall b = balls[i];
            if (b == except || b.ballIsOut) continue;
            float dx = b.PhysicsPosition.x - p.x, dz = b.PhysicsPosition.z - p.z;
            if (dx * dx + dz * dz < 4f * BallRadius * BallRadius * 1.02f) return false;
        }
        return true;
    }

    /// <summary>
    /// Whether a ball rolling from a to b touches no ball on the table other than the ones
    /// excepted (a straight path, a ball's width wide).
    /// </summary>
    public static bool PathClear(List<PoolBall> balls, Vector3 a, Vector3 b, PoolBall except1, PoolBall except2)
    {
        float lx = b.x - a.x, lz = b.z - a.z;
        float len2 = lx * lx + lz * lz;
        for (int i = 0; i < balls.Count; i++)
        {
            PoolBall o = balls[i];
            if (o.ballIsOut || o == except1 || o == except2) continue;
            float t = len2 > 0f ? ((o.PhysicsPosition.x - a.x) * lx + (o.PhysicsPosition.z - a.z) * lz) / len2 : 0f;
            if (t < 0f) t = 0f;
            if (t > 1f) t = 1f;
            float cx = a.x + lx * t - o.PhysicsPosition.x, cz = a.z + lz * t - o.PhysicsPosition.z;
            if (cx * cx + cz * cz < 4f * BallRadius * BallRadius) return false;
        }
        return true;
    }
}
