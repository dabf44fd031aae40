/*
 * Requests another player's achievements by their server id string, on every call with no
 * throttle.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqOthersAchievements:ReqProtocolBase 
	{

		string serverId;

		public ReqOthersAchievements(string sid) {
			serverId = sid;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (MsgType.ReqOthersAchievements.ToString(),new object[]{
				serverId
			});
		}
	}
}
