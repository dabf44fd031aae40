/*
 * Sends coins, cash and an index, in that order, at most once per SyncTime seconds of game time.
 * Coins travels as a long; Cash and Index travel as ints.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqUseCash : ReqProtocolBase
	{
		private long Coins;
		private int Cash;
		private int Index;

		public ReqUseCash(long coins,int cash,int index)
		{
			Coins = coins;
			Cash = cash;
			Index = index;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqUseCash] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqUseCash] = Time.time;
			connection.Send (MsgType.ReqUseCash.ToString(),new object[]{
				Coins,
				Cash,
				Index
			});
		}
	}
}
