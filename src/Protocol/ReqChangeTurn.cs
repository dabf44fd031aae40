/*
 * Passes the turn. Against the AI nothing is sent: IsMyTurn flips, and for 8-ball, snooker or
 * side-pocket types the matching local server gets PlayTimeOut(false). Any other type only flips
 * the flag.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqChangeTurn : ReqProtocolBase
	{



		public ReqChangeTurn()
		{

		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(NewGameManager.Instance.PlayWithAI){
				DataManager.Instance.IsMyTurn = !DataManager.Instance.IsMyTurn;
				if(DataManager.Instance.GameType == GameType.SingleOnline8Ball|| DataManager.Instance.GameType == GameType.Offline8Ball){
					ClientServer.Instance.PlayTimeOut(false);
				}
				else if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker||DataManager.Instance.GameType == GameType.OfflineSnooker){
					SnookerClientServer.Instance.PlayTimeOut(false);
				}
				else if(DataManager.Instance.GameType == GameType.SingleOnLineSidePocket || DataManager.Instance.GameType == GameType.OffLineSidePocket){
					SideClientServer.Instance.PlayTimeOut(false);
				}
				return;
			}
			// Online, the shot time and the Shoted flag are recorded before the empty message is
			// sent and the stamp written.
			NewGameManager.Instance.LastMySleepTime = Time.realtimeSinceStartup;
			NewGameManager.Instance.Shoted = true;
			connection.Send (""+MsgType.ReqChangeTurn,new object[]{});

			MsgType.lastTime [MsgType.ReqChangeTurn] = Time.time;
		}
	}
}
