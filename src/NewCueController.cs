using UnityEngine;

/// <summary>The cue on the table: its aim, slope and look, and the shot it gives the cue ball.</summary>
public partial class NewCueController : MonoBehaviour
{
    /// <summary>True while a shot control (button or slider) has the touch, so a drag does not aim.</summary>
    public bool IsShotButton;

    /// <summary>The cues of the player whose turn it is, for the cue's look and durability.</summary>
    public PlayerCuesAssets cuesAssets = new PlayerCuesAssets();

    /// <summary>The cue's material; its texture is the cue in use.</summary>
    public Material CueTex;

    public bool Shot()
    {
        return false;
    }

    public void SetCueSlope()
    {
    }

    public void SetCueAngle(float delta)
    {
    }

    public void SetCuesTexture()
    {
    }

    public void SetCuesEffectShow(int cueID)
    {
    }
}
