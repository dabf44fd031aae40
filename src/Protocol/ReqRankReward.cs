/*
 * Claims a rank reward. The arguments go out as rank, week, rankType, not in the constructor's
 * order.
 */
using UnityEngine;
using PlayerIOClient;

namespace Protocol{
	public class ReqRankReward:ReqProtocolBase 
	{
		private int week;
		private int rank;
		private int rankType;

		public ReqRankReward(int week, int rank, int rankType)
		{
			this.week = week;
			this.rank = rank;
			this.rankType = rankType;
		}

		public  override void  SendMsg(PlayerIOClient.Connection connection)
		{
			// The stamp is written before the null check, so a call with no connection still
			// updates it.
			MsgType.lastTime [MsgType.ReqRankReward] = Time.time;
			if (connection == null) {
				return;
			}
			connection.Send (MsgType.ReqRankReward.ToString (), new object [] {
				rank,
				week,
				rankType
			});
		}
	}
}
