/*
 * Applies one end-of-match reward, where the flag decides whether data is coins or experience.
 * Coins are shown on BattleEndUI and added to Winnings1 only if the stored Week1 equals the
 * current week number. Experience is shown and, outside AI games, passed to the room's
 * ChangeExpInClient.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 赢得游戏数据
	/// </summary>
	public class RltGameFinishedResult : RltProtocolBase
	{
		private bool isExpOrCoins;
		private long data;

		public RltGameFinishedResult() {}

		public bool IsExpOrCoins {
			get { return isExpOrCoins; }
			set { isExpOrCoins = value; }
		}

		public long Data {
			get { return data; }
			set { data = value; }
		}

		public override void handler() {
			Debug.Log(isExpOrCoins + " " + data);
			if (isExpOrCoins) {
				BattleEndUI.Coins = data;
				if (PlayerDataManager.Instance.currRoledata.userbase.Week1 
				    == WorldRankManager.Instance.GetThisWeekNumber()) 
				{
					PlayerDataManager.Instance.currRoledata.userbase.Winnings1 += data;
				}
				// The match wore the cue played with: the cues are read again from the server.
				PlayerDataManager.Instance.currRoledata.playerCuesAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, null);
			} else {
				BattleEndUI.Exp = data;
				if (!NewGameManager.Instance.PlayWithAI) {
					PlayerIODataBaseServerSessionManager.Instance.MyRoom.ChangeExpInClient(data);
				}
			}
		}
	}
	
}
