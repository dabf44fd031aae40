/*
 * Selects a hole by id. After the SyncTime cooldown, an AI game passes the id to the local
 * ClientServer; otherwise the id is sent. The stamp is set in both cases.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol
{
	public class ReqSelectHole : ReqProtocolBase
	{

		int holeId;

		public ReqSelectHole(int holeId)
		{
			this.holeId = holeId;
		}
			public override void SendMsg (PlayerIOClient.Connection connection)
			{
				 if (Time.time - MsgType.lastTime [MsgType.ReqSelectHole] < DataManager.Instance.SyncTime) {
						return;
				 }
				 MsgType.lastTime [MsgType.ReqSelectHole] = Time.time;
				 if (NewGameManager.Instance.PlayWithAI) {
						 ClientServer.Instance.ReqSelectHoleHandler (holeId);
				 } else {
						connection.Send (MsgType.ReqSelectHole.ToString (), new object[] {
							holeId
						});
				 }
			}
	}
}
