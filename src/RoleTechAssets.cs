/*
 * Reads a player's seven technology tracks from a database object. Each current value defaults to
 * 0, and each maximum defaults to that track's current value.
 */
using PlayerIOClient;

/// <summary>
/// Skill points on each technology track, and the most points reached on each.
/// </summary>
public class RoleTechAssets : PlayerAssets
{
    public int Force, Aim, Spin, Trace, Time, Exp, Coins;
    public int MaxForce, MaxAim, MaxSpin, MaxTrace, MaxTime, MaxExp, MaxCoins;

    protected override void Read(DatabaseObject data)
    {
        Force = data.GetInt("Force", 0);
        Aim = data.GetInt("Aim", 0);
        Spin = data.GetInt("Spin", 0);
        Trace = data.GetInt("Trace", 0);
        Time = data.GetInt("Time", 0);
        Exp = data.GetInt("Exp", 0);
        Coins = data.GetInt("Coins", 0);
        // The maxima are read after the current values so each can fall back on its track; with
        // Force stored as 3 and MaxForce absent, MaxForce becomes 3.
        MaxForce = data.GetInt("MaxForce", Force);
        MaxAim = data.GetInt("MaxAim", Aim);
        MaxSpin = data.GetInt("MaxSpin", Spin);
        MaxTrace = data.GetInt("MaxTrace", Trace);
        MaxTime = data.GetInt("MaxTime", Time);
        MaxExp = data.GetInt("MaxExp", Exp);
        MaxCoins = data.GetInt("MaxCoins", Coins);
    }
}
