using Protocol;
using UnityEngine;

/// <summary>The cue replaying the other player's shot, as the server relays it.</summary>
public partial class NewCueController
{
    public void ShotFromServer(RltShotBall shot)
    {
    }
}
