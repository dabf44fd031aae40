using UnityEngine;

/// <summary>
/// A reward of coins and cash that a screen is waiting for, with the place its fly-in effect
/// starts from.
/// </summary>
public class GoldAndDiamondData
{
    public string UIName;
    public long Coins;
    public long Cash;
    public Transform Trans;
    public bool IsActivity;
    public int ActivityId;

    public GoldAndDiamondData(string uiName, long coins, long cash, Transform trans, bool isActivity = false, int activityId = 0)
    {
        UIName = uiName;
        Coins = coins;
        Cash = cash;
        Trans = trans;
        IsActivity = isActivity;
        ActivityId = activityId;
    }
}
