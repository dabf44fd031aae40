/*
 * Sends a tech-point index and amount. The send is skipped when less than two seconds of game time
 * have passed since the stored stamp, which this class reads but doesn't write.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqAddTechPoint:ReqProtocolBase 
	{
		int index;
		int value;

		public ReqAddTechPoint(int index, int value)
		{
			this.index=index;
			this.value=value;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqAddTechPoint] < 2) {
				return;
			}
	
			connection.Send (MsgType.ReqAddTechPoint.ToString (),new object[]{
				index,
				value
			});
		}
	}
}
