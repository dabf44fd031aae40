/*
 * Sends an achievement id and a progress amount. Nothing is sent while LoginState is Offline, and
 * there is no throttle.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqAddAchievementsProgress:ReqProtocolBase {

		private string	id;
		private int		value;

		public ReqAddAchievementsProgress(string id , int value){
			this.id = id;
			this.value = value;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (DataManager.Instance.LoginState == LoginType.Offline) {
				return;
			}
			connection.Send (MsgType.ReqAddAchievementsProgress.ToString (), new object [] {
				id,
				value
			});
		}
	}
}
