/*
 * Fills the player's match record from the BigDB object that PlayerAssets.Load fetches.
 */
using PlayerIOClient;

/// <summary>
/// A player's match record.
/// </summary>
public class PlayerContestAssets : PlayerAssets
{
    public int TotalGames;
    public int WinGames;
    public int WinStreak;
    public int BallsPotted;
    public long TotalWinnings;

    /// <summary>
    /// A field missing from the stored object reads as zero.
    /// </summary>
    protected override void Read(DatabaseObject data)
    {
        TotalGames = data.GetInt("TotalGames", 0);
        WinGames = data.GetInt("WinGames", 0);
        WinStreak = data.GetInt("WinStreak", 0);
        BallsPotted = data.GetInt("BallsPotted", 0);
        TotalWinnings = data.GetLong("TotalWinnings", 0);
    }
}
