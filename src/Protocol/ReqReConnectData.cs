/*
 * Sends an argument-free request for reconnect data on every call, without throttling.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqReConnectData : ReqProtocolBase
	{

		
		public ReqReConnectData()
		{
			
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (MsgType.ReqReConnectData.ToString(),new object[]{
			});
		}
	}
}
