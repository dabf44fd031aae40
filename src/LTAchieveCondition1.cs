using System.Collections.Generic;

/// <summary>
/// Rewards for a count reached (type 4): reward i can be claimed once Count reaches
/// ConditionValue[i]; bit i of Mark is set once it is claimed. ConditionType says what is counted:
/// 0 coins, 1 cash, 2 level, 3 VIP.
/// </summary>
public class LTAchieveCondition1 : LTActivityBase
{
    public int ConditionType;
    public List<int> ConditionValue = new List<int>();
    public List<string> assets = new List<string>();
    public int des2;
    public long Count;
    public int Mark;
}
