/*
 * Sends the current shot time. It returns on a null connection, within one second of the last
 * send, or in AI games, and it notes the real time on NewGameManager before sending.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncShotCurrTime: ReqProtocolBase {
		private float shotCurrentTime;
		public SyncShotCurrTime(float shotCurrentTime)  {
			this.shotCurrentTime = shotCurrentTime;
		}
		
		public override void SendMsg(Connection connection)  {
			if (connection == null) {
				
				return;
			}
			if ((Time.time - MsgType.lastTime[MsgType.SyncShotCurrTime]) < 1.0f)  {
				return;
			}
			
			if (NewGameManager.Instance.PlayWithAI)  {
				
				return;
				}
			// Uses Time.realtimeSinceStartup, unlike the Time.time stamp in lastTime.
			NewGameManager.Instance.LastGotSyncShotCurrTime = Time.realtimeSinceStartup;
			
			connection.Send(string.Empty + MsgType.SyncShotCurrTime, shotCurrentTime);
			MsgType.lastTime[MsgType.SyncShotCurrTime] = Time.time;
		}
	}
}
