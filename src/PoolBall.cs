using UnityEngine;

/// <summary>A ball on the table, moved by the game's own physics.</summary>
public class PoolBall
{
    public int ID;
    public bool ballIsOut;
    public Vector3 PhysicsPosition;
}
