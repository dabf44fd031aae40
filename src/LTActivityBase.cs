using System;

/// <summary>
/// A limited-time activity: shown between its start and close time, with the language index of
/// its description.
/// </summary>
public class LTActivityBase : ActivityBase
{
    public DateTime startTime;
    public DateTime closeTime;
    public int des;
}
