/*
 * Sends the cue force at most once every 0.05 seconds and never in games against the AI.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncCueForceValue: ReqProtocolBase {
		private float CueForceValue;
		public SyncCueForceValue(float CueForceValue)  {
			this.CueForceValue = CueForceValue;
		}
		
		public override void SendMsg(Connection connection)  {
			// The time is stamped only after a send: last send at 10.00, a call at 10.03 is
			// dropped and one at 10.06 goes out.
			if (Time.time - MsgType.lastTime[MsgType.SyncCueForceValue] < 0.05f)  {
				
				return;
				}
			
			
			
			if (NewGameManager.Instance.PlayWithAI)  {
				
				return;
				}
			
			connection.Send(string.Empty + MsgType.SyncCueForceValue, CueForceValue);
			MsgType.lastTime[MsgType.SyncCueForceValue] = Time.time;
		}
	}
}
