/*
 * Sends a ball's trigger entry (ball id, audio volume, length value and hole id) with no throttle
 * and no AI check, then stamps lastTime.
 */
namespace Protocol {

	using PlayerIOClient;
	using UnityEngine;

	public class SyncTriggerEnter : ReqProtocolBase {
		private int ballId;
		private float audioVolume;
		private float currentLungth;
		private int holleId;

		public SyncTriggerEnter(int ballId, float audioVolume, float currentLungth,int holleId) {
			this.ballId = ballId;
			this.audioVolume = audioVolume;
			this.currentLungth = currentLungth;
			this.holleId = holleId;
		}

		public override void SendMsg (Connection connection) {
			connection.Send(string.Empty + MsgType.SyncTriggerEnter, ballId, audioVolume, currentLungth, holleId);
			MsgType.lastTime[MsgType.SyncTriggerEnter] = Time.time;
		}
	}

}
