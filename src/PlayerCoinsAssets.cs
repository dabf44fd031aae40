using System;
using PlayerIOClient;

/// <summary>
/// A player's coins, cash, chests and score, the seven-day sign-in count, and the last time free
/// coins were taken. The logged-in player's coins and cash show on the top-right counters, and on
/// an open activity, shop or ranking screen's own, as they change.
/// </summary>
public class PlayerCoinsAssets : PlayerAssets
{
    private long coins;
    private int cash;

    public int Box;
    public int Score;
    public int SevenSignCount;
    public DateTime SevenSignLasetTime;

    public long Coins
    {
        get { return coins; }
        set { coins = value; Changed(); }
    }

    public int Cash
    {
        get { return cash; }
        set { cash = value; Changed(); }
    }

    private void Changed()
    {
        if (this != PlayerDataManager.Instance.currRoledata.playerCoinsAssets || UIManager.Instance == null)
        {
            return;
        }
        if (UIManager.Instance.ContainsUI("MainRightTopUI"))
        {
            (UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).Refresh(coins, cash);
        }
        // An open screen with counters of its own, by the name its rewards carry, follows as well.
        if (UIManager.Instance.ContainsUI("PopUpActivityUI"))
        {
            (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).Refresh(coins, cash);
        }
        if (UIManager.Instance.ContainsUI("ShopUI"))
        {
            (UIManager.Instance.GetUI("ShopUI") as ShopUI).Refresh(coins, cash);
        }
        if (UIManager.Instance.ContainsUI("ShopCuesUI"))
        {
            (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).Refresh(coins, cash);
        }
        if (UIManager.Instance.ContainsUI("PopUpRankingListUI"))
        {
            (UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI).Refresh(coins, cash);
        }
    }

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
