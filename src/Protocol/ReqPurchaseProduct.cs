/*
 * Starts a store purchase by sending the channel and product id, at most once per SyncTime seconds
 * of game time. A dropped call leaves the stamp untouched.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqPurchaseProduct : ReqProtocolBase
	{
		int channel;
		string productID;

		public ReqPurchaseProduct(int channel, string productID)
		{
			this.channel = channel;
			this.productID = productID;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqPurchaseProduct] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqPurchaseProduct] = Time.time;
			connection.Send (MsgType.ReqPurchaseProduct.ToString(),new object[]{
				channel, 
				productID
			});
		}
	}
}
