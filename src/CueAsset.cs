using System;

/// <summary>
/// A cue the player owns: when it was got, how many minutes it lasts (0 or less: for ever) and
/// how often it was used.
/// </summary>
public class CueAsset
{
    public int Id { get; set; }
    public DateTime GotTime { get; set; }
    public int LifeTime { get; set; }
    public int UsedTimes { get; set; }
}
