/*
 * Sends a cue id and a minute count for a time-limited cue, at most once per SyncTime seconds of
 * game time. The time is stamped just before the send.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqGetLifeTimeLimitCue : ReqProtocolBase
	{

		int id;
		int minutes;

		public ReqGetLifeTimeLimitCue(int id, int minutes)
		{
			this.id = id;
			this.minutes = minutes;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqGetLifeTimeLimitCue] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqGetLifeTimeLimitCue] = Time.time;
			connection.Send (MsgType.ReqGetLifeTimeLimitCue.ToString(),new object[]{
					id,
					minutes
			});
		}
	}
}
