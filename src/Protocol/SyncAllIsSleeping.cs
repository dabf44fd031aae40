/*
 * Reports that all balls have stopped moving, choosing a local or network path. Offline modes
 * handle it locally with RltAllIsSleeping, and AI matches without a live connection run the room
 * handler first and then the local result. All other cases send the message type to the server and
 * store its send time.
 */
using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;

namespace Protocol
{
	public class SyncAllIsSleeping : ReqProtocolBase
	{
		public SyncAllIsSleeping ()
		{
		}

		public override void SendMsg (PlayerIOClient.Connection connection)
		{
			if(DataManager.Instance.GameType == GameType.Offline8Ball
			   || DataManager.Instance.GameType == GameType.OfflineSnooker 
			   || DataManager.Instance.GameType == GameType.OffLineSidePocket){
				new RltAllIsSleeping().handler();
				return;
			}
			// An AI match with a connected connection still goes through the network path below.
			if(NewGameManager.Instance.PlayWithAI){
				if(connection == null || !connection.Connected){
					PlayerIODataBaseServerSessionManager.Instance.MyRoom.SyncAllIsSleepingHandler();

					new  RltAllIsSleeping().handler();
					return;
				}
			}
			connection.Send("" + MsgType.SyncAllIsSleeping);
			MsgType.lastTime[MsgType.SyncAllIsSleeping] = Time.time;
		}
	}
}
