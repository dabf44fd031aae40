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
		/// Only increases are applied, so an older or repeated message can never lower experience
		/// or level.
		/// </summary>
		public override void handler() {
			if (exp > PlayerDataManager.Instance.currRoledata.userbase.Exp) {
				PlayerDataManager.Instance.currRoledata.userbase.Exp = exp;
				PlayerDataManager.Instance.currRoledata.userbase.Level = level;

			}
		}
	}
}
