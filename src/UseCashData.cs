/// <summary>
/// Carries a coin amount, a cash amount, a UI name and an optional request, all set by its
/// constructor.
/// </summary>
public class UseCashData
{
    public long Coins = 0;

    public int Cash = 0;

    public string UIName;

    public ReqProtocolBase Req;

    public UseCashData(long coins,int cash, string uiname, ReqProtocolBase req = null)
    {
        Coins = coins;
        Cash = cash;
        UIName = uiname;
        Req = req;
    }
}
