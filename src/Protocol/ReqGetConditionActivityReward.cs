/*
 * Claims a condition-activity reward by sending id and then index, at most once per SyncTime
 * seconds of game time. The stamp is set only for messages that go out.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqGetConditionActivityReward : ReqProtocolBase {
		int index;
		int id;

		public ReqGetConditionActivityReward(int id,int index){
			this.id = id;
			this.index = index;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(	Time.time - MsgType.lastTime [MsgType.ReqGetConditionActivityReward]  < DataManager.Instance.SyncTime){
				return;
			}
			MsgType.lastTime [MsgType.ReqGetConditionActivityReward] = Time.time;
			connection.Send (MsgType.ReqGetConditionActivityReward.ToString(), new object[] {
				id,
				index
			});
		}
	}
}
