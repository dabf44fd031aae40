/*
 * Decides which ball group the local player plays and shows it with a tip. The sign of TargetBall
 * comes from an XOR of two facts: whether the sent ID is the local player, and the small-number
 * flag.
 */
using System;
using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;

namespace Protocol
{
	public class RltTargetBall : RltProtocolBase
	{
		private string sID;
		private bool isSmallNumberBall;
		public String SID {
			get {
				return sID;
			}
			set {
				sID = value;
			}
		}

		public bool IsSmallNumberBall {
			get {
				return isSmallNumberBall;
			}
			set {
				isSmallNumberBall = value;
			}
		}

		public override void handler ()
		{
			// The result is 1 when exactly one of the two is true. If the local player is named
			// with isSmallNumberBall true, true ^ true is false and the result is -1. If another
			// player is named with the flag true, the result is 1.
			NewGameManager.Instance.TargetBall = sID.Equals(PlayerDataManager.Instance.currRoledata.serverID) ^ isSmallNumberBall ? 1 : -1;
			GameTips1UI.ShowYouAre(NewGameManager.Instance.TargetBall > 0);
		}
	}
}
