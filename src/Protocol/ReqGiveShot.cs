/*
 * Hands the shot over. Against the AI, the local SnookerClientServer handles it whatever the game
 * type; otherwise an empty message is sent.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqGiveShot : ReqProtocolBase
	{

		public ReqGiveShot()
		{

		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (NewGameManager.Instance.PlayWithAI) {
				SnookerClientServer.Instance.ReqGiveShotHandler();
				return;
			}
			connection.Send (MsgType.ReqGiveShot.ToString(),new object[]{
			});
		}
	}
}
