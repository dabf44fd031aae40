/*
 * Requests the opponent's user id with a single true argument, and skips it entirely against the
 * AI. The stamp is written after the send.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqEnemyUserID : ReqProtocolBase
	{


		public ReqEnemyUserID()
		{

		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if(NewGameManager.Instance.PlayWithAI){
				return;
			}
			connection.Send (""+MsgType.ReqEnemyUserID,new object[]{
				true
			});
			MsgType.lastTime [MsgType.ReqEnemyUserID] = Time.time;
		}
	}
}
