/*
 * Sends the cue slope value. It skips offline play or a null connection first, then calls inside
 * the SyncTime window, then AI games.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncCueSlopeValue: ReqProtocolBase {
		private float CueSlopeValue;
		public SyncCueSlopeValue(float CueSlopeValue)  {
			this.CueSlopeValue = CueSlopeValue;
		}
		
		public override void SendMsg(Connection connection)  {
			if ((DataManager.Instance.LoginState == LoginType.Offline) || (connection == null))  {
				
				return;
				}
			
			// Only a real send updates lastTime, so skipped calls do not extend the window.
			if ((Time.time - MsgType.lastTime[MsgType.SyncCueSlopeValue]) < DataManager.Instance.SyncTime)  {
				
				return;
				}
			if (NewGameManager.Instance.PlayWithAI)  {
				
				return;
				}
			
			
			connection.Send(string.Empty + MsgType.SyncCueSlopeValue, CueSlopeValue);
			MsgType.lastTime[MsgType.SyncCueSlopeValue] = Time.time;
		}
	}
}
