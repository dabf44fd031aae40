/*
 * Sends the isAi flag on every call, with no throttle.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqReconnectPlayWithAI : ReqProtocolBase
	{
		bool isAi;
		
		public ReqReconnectPlayWithAI(bool isAi)
		{
			this.isAi = isAi;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (MsgType.ReqReconnectPlayWithAI.ToString(),new object[]{
				isAi
			});
		}
	}
}
