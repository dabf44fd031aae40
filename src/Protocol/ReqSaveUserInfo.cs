/*
 * Sends a nickname and an icon URL followed by a constant 1, with no throttle, even in AI games.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqSaveUserInfo : ReqProtocolBase
	{ 
		string nickName;
		string iconUrl;

		public ReqSaveUserInfo(string nickName, string iconUrl)
		{
			this.nickName = nickName;
			this.iconUrl = iconUrl;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			connection.Send (""+MsgType.ReqSaveUserInfo,new object[]{
				nickName,
				iconUrl,
				1
			});

			
		}
	}
}
