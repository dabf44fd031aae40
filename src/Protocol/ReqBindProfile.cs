/*
 * Sends a uid to bind, at most once per DataManager.SyncTime seconds of game time. The stamp is
 * updated only when the message actually goes out.
 */
using UnityEngine;
using PlayerIOClient;
namespace Protocol
{
	public class ReqBindProfile : ReqProtocolBase
	{
		private string uid;

		public ReqBindProfile(string uid)
		{
			this.uid = uid;
		}
			public override void SendMsg (PlayerIOClient.Connection connection)
			{

				if (Time.time - MsgType.lastTime [MsgType.ReqBindProfile] < DataManager.Instance.SyncTime) {
					return;
				}
				MsgType.lastTime [MsgType.ReqBindProfile] = Time.time;
			connection.Send (MsgType.ReqBindProfile.ToString (), new object[]{
				uid
				});

			}
	}
}
