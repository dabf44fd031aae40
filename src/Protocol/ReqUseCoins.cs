/*
 * Sends a long coin amount, dropped when fewer than SyncTime seconds of game time have passed
 * since the last one sent.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqUseCoins : ReqProtocolBase
	{
		private long Coins;

		public ReqUseCoins(long coins)
		{
			Coins = coins;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(Time.time - MsgType.lastTime [MsgType.ReqUseCoins] < DataManager.Instance.SyncTime){
				return;
			}
			MsgType.lastTime [MsgType.ReqUseCoins] = Time.time;
			connection.Send (MsgType.ReqUseCoins.ToString(),new object[]{
				Coins
			});
		}
	}
}
