using System;
using PlayerIOClient;

/// <summary>
/// A player's coins, cash, chests and score, the seven-day sign-in count, and the last time free
/// coins were taken.
/// </summary>
public class PlayerCoinsAssets : PlayerAssets
{
    public long Coins;
    public int Cash;
    public int Box;
    public int Score;
    public int SevenSignCount;
    public DateTime SevenSignLasetTime;

    protected override void Read(DatabaseObject data)
    {
        Coins = data.GetLong("Coins", 0);
        Cash = data.GetInt("Cash", 0);
        Box = data.GetInt("Box", 0);
        Score = data.GetInt("Score", 0);
        SevenSignCount = data.GetInt("SevenSignCount", 0);
        SevenSignLasetTime = data.GetDateTime("SevenSignLasetTime", DateTime.MinValue);
        if (data.Contains("FreeTime"))
        {
            TimeManager.Instance.FreeTime = data.GetDateTime("FreeTime", DateTime.MinValue);
        }
    }
}
