/*
 * Sends an argument-free rings-info request on every call, with no throttle.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqRingsInfo : ReqProtocolBase
	{
		public ReqRingsInfo()
		{
			
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (""+MsgType.ReqRingsInfo,new object[]{
			});
		}
	}
}
