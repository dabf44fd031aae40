/*
 * On a VIP level-up message, reloads the current player's userbase from the server with an empty
 * completion callback; the Level value is not read here.
 */
using UnityEngine;
using SimpleJson;

namespace Protocol
{
	public class RltVipLevelUp:RltProtocolBase
	{
		int level;
	
		public int Level {
			get {
				return level;
			}
			set {
				level = value;
			}
		}

		static	private PlayerIOClient.Callback vc;
		public override void handler ()
		{

			PlayerDataManager.Instance.currRoledata.userbase.Load(PlayerDataManager.Instance.currRoledata.serverID,delegate {					
			},null,true);
		}
	}
}
