/*
 * Sends the chosen cue id, at most once per SyncTime seconds of game time. Dropped calls leave the
 * stamp unchanged.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqChangeCue : ReqProtocolBase
	{
		int cueID;

		public ReqChangeCue(int cueID)
		{
			this.cueID=cueID;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(	Time.time - MsgType.lastTime [MsgType.ReqChangeCue] < DataManager.Instance.SyncTime){
				return;
			}
			MsgType.lastTime [MsgType.ReqChangeCue] = Time.time;
			connection.Send (MsgType.ReqChangeCue.ToString(),new object[]{
				cueID
			});
		}
	}
}
