/*
 * Sends a turntable reward data string. A call is dropped until SyncTime seconds of game time have
 * passed since the last one sent, and only sent calls restamp.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqGetTurntableReward:ReqProtocolBase {
		private string rewardData;
		public ReqGetTurntableReward(string data){
			rewardData = data;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (MsgType.lastTime [MsgType.ReqGetTurntableReward] + DataManager.Instance.SyncTime > Time.time) {
				return;
			}
			MsgType.lastTime [MsgType.ReqGetTurntableReward] = Time.time;
			connection.Send (MsgType.ReqGetTurntableReward.ToString (), new object [] {
				rewardData
			});
		}
	}

}
