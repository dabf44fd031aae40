using System.Collections.Generic;
using Protocol;

/// <summary>
/// Listens to the iOS store. Orders that the store has paid but the server has not yet dealt
/// with wait here and are sent to the server after login. The store is not on this machine, so
/// no order arrives.
/// </summary>
public class StoreKitListener
{
    public static List<ReqDealOrder> UnfinishedOrders = new List<ReqDealOrder>();

    public static void ProcessUnfinishedOrders()
    {
        foreach (ReqDealOrder order in UnfinishedOrders)
        {
            PlayerIODataBaseServerSessionManager.Instance.SendMsg(order);
        }
        UnfinishedOrders.Clear();
    }
}
