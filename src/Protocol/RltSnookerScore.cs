/*
 * Applies a snooker score update from the server, which sends both scores in the first player's
 * order. When the local player is not the first player, the handler swaps them so that
 * NewGameManager.score1 and the left side of the shown text are always the local player's. It then
 * recomputes the remaining count and refreshes the top player-info text. If the
 * GameSceneTopPlayerInfoUI is not open, the update is dropped entirely.
 */
using System;
using Protocol;
using Network;
using UnityEngine;

namespace Protocol
{
	public class RltSnookerScore : RltProtocolBase
	{
		private string firstPlayerServerId;
		private int score1;
		private int score2;
		
		public string FirstPlayerServerId {
			get {
				return firstPlayerServerId;
			}
			set {
				firstPlayerServerId = value;
			}
		}

		public int Score1 {
			get {
				return score1;
			}
			set {
				score1 = value;
			}
		}
		
		public int Score2 {
			get {
				return score2;
			}
			set {
				score2 = value;
			}
		}

		public override void handler ()
		{
			if(UIManager.Instance.ContainsUI("GameSceneTopPlayerInfoUI")){
					// Example: if the other player is first and sends score1 = 30 and score2 = 12,
					// the local values become score1 = 12 and score2 = 30, and the text shows "12
					// : 30".
					if(PlayerDataManager.Instance.currRoledata.serverID.Equals(firstPlayerServerId)){
						NewGameManager.Instance.score1 = score1;
						NewGameManager.Instance.score2 = score2;
						// The remaining count is recomputed on every score update, after the new
						// scores are stored.
						NewGameManager.Instance.remain = NewGameManager.Instance.SnookerRemianCounter();
						(UIManager.Instance.GetUI ("GameSceneTopPlayerInfoUI") as GameSceneTopPlayerInfoUI).Score_Snooker.text = score1 + " : " + score2;
					}else{
						NewGameManager.Instance.score2 = score1;
						NewGameManager.Instance.score1 = score2;
						NewGameManager.Instance.remain = NewGameManager.Instance.SnookerRemianCounter();	
						(UIManager.Instance.GetUI ("GameSceneTopPlayerInfoUI") as GameSceneTopPlayerInfoUI).Score_Snooker.text = score2 + " : " + score1;
					}
			}
		}

		public override string ToString ()
		{
			return string.Format ("[RltSnookerScore: firstPlayerServerId={0}, score1={1}, score2={2}]", firstPlayerServerId, score1, score2);
		}
	}
}
