/*
 * Asks for free coins at most once every 300 seconds (5 * 60). Time.realtimeSinceStartup is used,
 * so time scaling doesn't stretch or shrink the wait.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqGetFreeCoins : ReqProtocolBase
	{


		public ReqGetFreeCoins()
		{

		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.realtimeSinceStartup - MsgType.lastTime [MsgType.ReqGetFreeCoins] < 5 * 60)
				return;
			MsgType.lastTime [MsgType.ReqGetFreeCoins] = Time.realtimeSinceStartup;
			connection.Send (MsgType.ReqGetFreeCoins.ToString(),new object[]{

			});
		}
	}
}
