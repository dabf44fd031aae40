/*
 * Sends an argument-free open-box request, dropped when fewer than SyncTime seconds of game time
 * have passed since the last one sent.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqOpenBox: ReqProtocolBase 
	{
		public ReqOpenBox(){

		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqOpenBox] < DataManager.Instance.SyncTime) {
				return;
			}
			MsgType.lastTime [MsgType.ReqOpenBox] = Time.time;
			connection.Send (MsgType.ReqOpenBox.ToString(),new object[]{
			});
		}
	}
}
