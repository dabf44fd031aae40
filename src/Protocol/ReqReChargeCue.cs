/*
 * Sends a cue index to recharge, throttled to once per SyncTime seconds of game time, with the
 * stamp set right before the send.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqReChargeCue : ReqProtocolBase
	{
		public int cueIndex;

		public ReqReChargeCue(int cueIndex)
		{
			this.cueIndex = cueIndex;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(	Time.time - MsgType.lastTime [MsgType.ReqReChargeCue] < DataManager.Instance.SyncTime){
				return;
			}
			MsgType.lastTime [MsgType.ReqReChargeCue] = Time.time;
			connection.Send (MsgType.ReqReChargeCue.ToString(),new object[]{
				cueIndex
			});
		}
	}
}
