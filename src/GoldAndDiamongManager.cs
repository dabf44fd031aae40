using System.Collections.Generic;

/// <summary>
/// Rewards that screens announce before the server grants them. When the coins and cash arrive,
/// the reward that matches them plays its fly-in from where the screen put it, and the top-right
/// counters count the amounts in.
/// </summary>
public class GoldAndDiamongManager
{
    private static GoldAndDiamongManager _instance;
    public static GoldAndDiamongManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new GoldAndDiamongManager();
            }
            return _instance;
        }
    }

    public List<GoldAndDiamondData> DataList = new List<GoldAndDiamondData>();

    public void Add(GoldAndDiamondData data)
    {
        DataList.Add(data);
    }

    /// <summary>
    /// Counts in the coins and cash that arrived, from the announced reward of the same amounts;
    /// without one, the effect starts from the counters themselves.
    /// </summary>
    public void SetGoldOrDiamondEffect(long coins, int cash)
    {
        GoldAndDiamondData data = DataList.Find(d => d.Coins == coins && d.Cash == cash);
        if (data != null)
        {
            DataList.Remove(data);
        }
        MainRightTopUI.AddCoinsAndCash(coins, cash, data != null ? data.Trans : null);
    }
}
