/*
 * Sends an argument-free exit message on each call, except when playing against the AI.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqExitGame : ReqProtocolBase
	{



		public ReqExitGame()
		{

		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(NewGameManager.Instance.PlayWithAI){
				return;
			}
			connection.Send (""+MsgType.ReqExitGame,new object[]{
			});
		}
	}
}
