/*
 * Sends a cue id to buy. The send is skipped within one second of game time of the stored stamp,
 * which this class never sets.
 */
using DG.Tweening;
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqBuyCue : ReqProtocolBase
	{
		public int id;

		public ReqBuyCue(int cueID)
		{
			this.id=cueID;
		}
		
		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			if (Time.time - MsgType.lastTime [MsgType.ReqBuyCue] < 1) {
				return;
			}
			connection.Send (MsgType.ReqBuyCue.ToString (),new object[]{
				id
			});
		}
	}
}
