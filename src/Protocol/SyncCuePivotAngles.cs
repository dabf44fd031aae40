/*
 * Sends the cue pivot angles, throttled by DataManager.SyncTime. In AI games, when it is not the
 * local turn, the angles are applied locally through RltCuePivotAngle and nothing is sent. Offline
 * play or a null connection also sends nothing.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncCuePivotAngles: ReqProtocolBase {
		private STv3 CuePivotAngles;
		public SyncCuePivotAngles(Vector3 CuePivotAngles)  {
			this.CuePivotAngles = new STv3(CuePivotAngles);
		}
		
		public override void SendMsg(Connection connection)  {
			if ((Time.time - MsgType.lastTime[MsgType.SyncCuePivotAngles]) < DataManager.Instance.SyncTime)  {
				
				return;
				}
			
			if (NewGameManager.Instance.PlayWithAI)  {
				if (!DataManager.Instance.IsMyTurn)  {
					// The AI path does not stamp lastTime, so only real sends start the throttle
					// window.
					new RltCuePivotAngle(new Vector3(CuePivotAngles.x, CuePivotAngles.y, CuePivotAngles.z)).handler();
					}
				
				return;
				}
			
			
			// Checked after the AI branch, so AI games still apply angles locally while offline.
			if ((DataManager.Instance.LoginState == LoginType.Offline) || (connection == null))  {
				
				return;
				}
			
			connection.Send(string.Empty + MsgType.SyncCuePivotAngles, CuePivotAngles.x, CuePivotAngles.y, CuePivotAngles.z);
			MsgType.lastTime[MsgType.SyncCuePivotAngles] = Time.time;
		}
	}
}
