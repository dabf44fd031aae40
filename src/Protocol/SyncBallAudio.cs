/*
 * Sends a ball sound event, the ball ID and volume, to the server and stores the send time. Unlike
 * the pivot sync, it has no throttle and no null check, so every call sends.
 */
using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;

namespace Protocol
{
	public class SyncBallAudio : ReqProtocolBase
	{
		private int id;
		private float audioVolume;

		public SyncBallAudio (int id,float audioVolume)
		{
			this.id = id;
			this.audioVolume = audioVolume;
		}

		public override void SendMsg (PlayerIOClient.Connection connection)
		{
			connection.Send ("" + MsgType.SyncBallAudio, id, audioVolume);
			MsgType.lastTime [MsgType.SyncBallAudio] = Time.time;
		}
	}
}
