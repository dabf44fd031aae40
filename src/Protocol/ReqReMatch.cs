/*
 * Sends the rematch flag. The stamp is set before the connection check, so a call made while
 * disconnected still blocks retries for SyncTime seconds.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqReMatch:ReqProtocolBase
	{
		private bool ReMatch;

		public ReqReMatch(bool rematch){
			ReMatch=rematch;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqReMatch] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqReMatch] = Time.time;
			if(connection == null || !connection.Connected){
				return;
			}
			connection.Send (MsgType.ReqReMatch.ToString(),new object[]{
				ReMatch
			});
		}
	}
}
