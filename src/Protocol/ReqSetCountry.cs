/*
 * Sends a country string, at most once per SyncTime seconds of game time. The stamp is written
 * only when the message goes out.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol
{	
	public class ReqSetCountry : ReqProtocolBase
	{
		string country;
		
	     public ReqSetCountry(string str)
		{
			country = str;	

		}
		
	
		public override void SendMsg(Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqSetCountry] < DataManager.Instance.SyncTime) {
						return;
			}
			MsgType.lastTime [MsgType.ReqSetCountry] = Time.time;
			connection.Send (MsgType.ReqSetCountry.ToString(), new object[] {
				country

			});
		}			
	}
	
}
