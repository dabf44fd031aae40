/*
 * Sends an argument-free request for initial player info on every call, with no throttle or AI
 * check.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqInitialPlayerInfos : ReqProtocolBase
	{

		public ReqInitialPlayerInfos()
		{

		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (""+MsgType.ReqInitialPlayerInfos,new object[]{
			});
		}
	}
}
