/*
 * Argument-free request for activity progress, sent on every call with no throttle.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqActivityProgressInfo:ReqProtocolBase {
		public ReqActivityProgressInfo(){

		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (MsgType.ReqActivityProgressInfo.ToString (), new object [] {
			});
		}
	}
}
