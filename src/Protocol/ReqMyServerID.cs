/*
 * Requests this player's server id on every call, sending the constant 1 as the only argument.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqMyServerID : ReqProtocolBase
	{



		public ReqMyServerID()
		{

		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (""+MsgType.ReqMyServerID,new object[]{1});
		}
	}
}
