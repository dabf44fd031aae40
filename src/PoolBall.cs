using UnityEngine;

/// <summary>
/// A ball on the table, moved by the game's own physics (PoolPhysics) on the table's plane:
/// x along the table, z across it; y is the ball's height and does not change.
/// </summary>
public class PoolBall
{
    public int ID;
    public bool ballIsOut;
    public Vector3 PhysicsPosition;

    /// <summary>Speed on the table's plane (y unused), in table units a second.</summary>
    public Vector3 Velocity;

    /// <summary>Spin from the cue: x side spin, y follow (+) or draw (-), as speeds.</summary>
    public Vector2 Spin;

    /// <summary>How much the cue's slope bends the ball's path (0 flat cue).</summary>
    public float Masse;

    /// <summary>Where the ball starts the game, and where a colour goes back to in snooker.</summary>
    public Vector3 DefaultPosition;

    /// <summary>The pocket the ball went into, -1 while on the table.</summary>
    public int HoleID = -1;

    public PoolBall(int id, Vector3 position)
    {
        ID = id;
        PhysicsPosition = position;
        DefaultPosition = position;
    }

    public bool IsMoving
    {
        get { return !ballIsOut && Velocity.sqrMagnitude > 0f; }
    }

    /// <summary>Puts the ball back on the table at rest.</summary>
    public void PutBack(Vector3 position)
    {
        ballIsOut = false;
        HoleID = -1;
        PhysicsPosition = position;
        Velocity = Vector3.zero;
        Spin = Vector2.zero;
        Masse = 0f;
    }
}
