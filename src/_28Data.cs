/// <summary>
/// Gives lookups keyed by the static roomid, which starts at -1 and is 0 or 1 for the two rooms:
/// stake tables, raise sprite names, maximum rounds, entry stake and custom bet bound. Any other
/// room gives null, an empty string or 0, except GetMaxRound, which returns 10. GetNameIndex scans
/// a table from the top. An exact match returns its own index and a larger value returns the next
/// index, capped at 4. Room 0 with 12 gives 2 ("raise_2"), 60 gives 4, and a value below every
/// entry gives 0.
/// </summary>
public static class _28Data
{

    static long[] room1Stake = new long[] { 5, 10, 15, 25, 50 };
    static long[] room2Stake = new long[] { 100, 200, 300, 1000, 2000 };

    //初始-1；1房=0；2房=1
    public static int roomid = -1;
    //加注按钮的图片根据前一个的下注数加注
    public static string[] raiseButtonSprite = new string[] { "raise_0", "raise_1", "raise_2", "raise_3", "raise_4", "raise_cont" };

    public static long[] GetStakeIndex()
    {
        switch (roomid)
        {
            case 0:
                return room1Stake;
            case 1:
                return room2Stake;
        }
        return null;
    }

    public static string GetStakeName(long coins)
    {

        switch (roomid)
        {
            case 0:
                return raiseButtonSprite[GetNameIndex(coins, room1Stake)];
            case 1:
                return raiseButtonSprite[GetNameIndex(coins, room2Stake)];
        }
        return string.Empty;
    }

    static int GetNameIndex(long coins, long[] stakes)
    {
        for (int i = stakes.Length - 1; i >= 0; i--)
        {
            if (coins == stakes[i])
            {
                return i;
            }
            if (coins > stakes[i] && i < 4)
            {
                return i + 1;
            }
            if (coins > stakes[i] && i >= 4)
            {
                return i;
            }
        }
        return 0;
    }

    public static int GetNumberIndex(long stake)
    {
        switch (roomid)
        {
            case 0:
                return GetNameIndex(stake, room1Stake);
            case 1:
                return GetNameIndex(stake, room2Stake);
        }
        return 0;
    }

    public static int GetMaxRound()
    {
        switch (roomid)
        {
            case -1:
                return 0;
            case 0:
                return 10;
            case 1:
                return 15;
        }
        return 10;
    }

    public static long GetStake(int index)
    {
        switch (roomid)
        {
            case 0:
                return room1Stake[index];
            case 1:
                return room2Stake[index];
        }
        return 0;
    }

    public static int GetRoomStake()
    {
        switch (roomid)
        {
            //初级场入场筹码
            case 0:
                return 5;
            //高级场入场筹码
            case 1:
                return 100;
        }
        return 0;
    }

    public static long GetCustomBound()
    {
        switch (roomid)
        {
            //自定义初级场下注上限
            case 0:
                return 100;
            //自定义高级场下注上限
            case 1:
                return 1000;
        }
        return 0;
    }
}
