using System.Collections.Generic;

/// <summary>
/// Rewards for an amount added up during the activity (type 5), shown with a progress bar:
/// reward i can be claimed once Count reaches ConditionValue[i]; bit i of Mark is set once it is
/// claimed. ConditionType says what is added up: 0 coins, 1 cash, 2 level, 3 VIP.
/// </summary>
public class LTAchieveCondition2 : LTActivityBase
{
    public int ConditionType;
    public List<int> ConditionValue = new List<int>();
    public List<string> assets = new List<string>();
    public int des2;
    public long Count;
    public int Mark;
}
