/*
 * Reports a shot. In AI games nothing is sent: online single-player types tell the room session,
 * and snooker types also pass the white ball position to SnookerClientServer. Otherwise the shot
 * values go to the connection.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncShotBall: ReqProtocolBase {
		private float i;
		private float x;
		private float z;
		private float phi;
		private Vector2 cue;
		private Vector3 whiteBallPos;
		public SyncShotBall(float i, float x, float z, float phi, Vector2 cue, Vector3 whiteBallPos)  {
			this.i = i;
			this.x = x;
			this.z = z;
			this.phi = phi;
			this.cue = cue;
			this.whiteBallPos = whiteBallPos;
		}
		
		public override void SendMsg(Connection connection)  {
			if (NewGameManager.Instance.PlayWithAI)  {
				
				if ((DataManager.Instance.GameType != GameType.Offline8Ball) && (DataManager.Instance.GameType != GameType.OfflineSnooker) && DataManager.Instance.GameType != GameType.OffLineSidePocket)  {
					PlayerIODataBaseServerSessionManager.Instance.MyRoom.SyncShotBall();
					}
				
				
				if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker)  {
					SnookerClientServer.Instance.SyncShotBallHandler(whiteBallPos);
					}
				
				
				
				
				return;
				}
			
			// Eight values follow the type; the white ball's y is left out and only x and z are
			// sent.
			connection.Send(string.Empty + MsgType.SyncShotBall, i, x, z, phi, cue.x, cue.y, whiteBallPos.x, whiteBallPos.z);
			MsgType.lastTime[MsgType.SyncShotBall] = Time.time;
		}
	}
}
