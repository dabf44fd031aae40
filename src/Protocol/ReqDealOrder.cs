/*
 * Settles a purchase by sending the order id, channel, product id and receipt, followed by a
 * constant 1, on every call without throttling.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqDealOrder : ReqProtocolBase 
	{
		int orderID;
		int channel;
		string	productID;
		string receipt;

		public ReqDealOrder(int orderID, int channel, string productID, string receipt)
		{
			this.orderID = orderID;
			this.channel = channel;
			this.productID = productID;
			this.receipt = receipt;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (MsgType.ReqDealOrder.ToString(),new object[]{orderID,channel,productID,receipt, 1});
		}
	}
}
