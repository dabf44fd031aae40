/*
 * Sends an id and the reSign flag, throttled to one send per SyncTime seconds of game time, with
 * the stamp set just before sending.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqSign:ReqProtocolBase 
	{
		private int id;
		private bool reSign;

		public ReqSign(int id , bool reSign){
			this.id = id;
			this.reSign = reSign;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqSign] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqSign] = Time.time;
			connection.Send (MsgType.ReqSign.ToString(), new object[] {
				id,
				reSign
			});
		}
	}
}
