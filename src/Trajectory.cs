using UnityEngine;

/// <summary>The aiming line drawn from the cue ball; a better cue also draws it past the first cushion.</summary>
public class Trajectory : MonoBehaviour
{
    /// <summary>Whether the line goes on past the cushion (the "unreal ball" line).</summary>
    public static bool ShowBoundaryUnrealballLine;

    public static void SetBoundaryUnrealballLine(bool show)
    {
        ShowBoundaryUnrealballLine = show;
    }
}
