/*
 * Sends the world and country rank, throttled by DataManager.SyncTime.
 */
namespace Protocol {
	using PlayerIOClient;
	using UnityEngine;
	public class SyncRankToAnother: ReqProtocolBase {
		private int worldRank, countryRank;
		public SyncRankToAnother(int worldRank, int countryRank)  {
			this.worldRank = worldRank;
			this.countryRank = countryRank;
		}
		
		public override void SendMsg(Connection connection)  {
			if (Time.time - MsgType.lastTime[MsgType.SyncRankToAnother] < DataManager.Instance.SyncTime)  {
				
				return;
			}
			// Stamped before Send, so the window starts as soon as a send is attempted.
			MsgType.lastTime[MsgType.SyncRankToAnother] = Time.time;

			connection.Send(MsgType.SyncRankToAnother.ToString(), worldRank, countryRank);
		}
	}
}
