/*
 * Sends a reward data string for the seven-sign activity. The check lastTime + SyncTime >
 * Time.time is a cooldown: with stamp 10 and SyncTime 2, a call at 11.5 is dropped and one at 12
 * goes through.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqGetActivitySevenSignReward:ReqProtocolBase {
		private string rewardData;
		public ReqGetActivitySevenSignReward(string data){
			rewardData = data;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (MsgType.lastTime [MsgType.ReqGetActivitySevenSignReward] + DataManager.Instance.SyncTime > Time.time) {
				return;
			}
			MsgType.lastTime [MsgType.ReqGetActivitySevenSignReward] = Time.time;
			connection.Send (MsgType.ReqGetActivitySevenSignReward.ToString (), new object [] {
				rewardData
			});
		}
	}
}
