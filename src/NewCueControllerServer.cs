using Protocol;
using UnityEngine;

/// <summary>The cue replaying the other player's shot, as the server relays it.</summary>
public partial class NewCueController
{
    public void ShotFromServer(RltShotBall shot)
    {
        Replay(shot.I, new Vector3(shot.X, 0f, shot.Z), shot.Phi, new Vector2(shot.Cuex, shot.Cuey));
    }
}
