/*
 * Sends a cue id for a time-limited cue purchase, throttled to one send per SyncTime seconds of
 * game time. The stamp is set just before sending.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqBuyLifeTimeLimitCue: ReqProtocolBase 
	{
		int id;

		public ReqBuyLifeTimeLimitCue(int id)
		{
			this.id=id;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqBuyLifeTimeLimitCue] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqBuyLifeTimeLimitCue] = Time.time;
			connection.Send (MsgType.ReqBuyLifeTimeLimitCue.ToString (),new object[]{
				id
			});
		}
	}
}
