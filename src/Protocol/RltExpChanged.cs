using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 同步当前经验值
	/// </summary>
	public class RltExpChanged : RltProtocolBase
	{
		private long exp;
		private int level;

		public RltExpChanged() {}

		public long Exp {
			get { return exp; }
			set { exp = value; }
		}

		public int Level {
			get { return level; }
			set { level = value; }
		}

		/// <summary>
		/// An older message can never lower experience or level; one equal to the client's own count
		/// (an online match's experience is added by RltGameFinishedResult) brings the level.
		/// </summary>
		public override void handler() {
			if (exp >= PlayerDataManager.Instance.currRoledata.userbase.Exp) {
				PlayerDataManager.Instance.currRoledata.userbase.Exp = exp;
				PlayerDataManager.Instance.currRoledata.userbase.Level = level;

			}
		}
	}
}
