/*
 * Reacts to a coins or cash message by reloading the local player's coin assets from the server
 * for the current serverID; the completion callback is empty.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 金币，宝石获取设置
	/// </summary>
	public class RltGetCoinsOrGems : RltProtocolBase
	{
		private long coins;
		private int cash;
		
		public RltGetCoinsOrGems() {}
		
		public long Coins {
			get { return coins; }
			set { coins = value; }
		}
		
		public int Cash {
			get { return cash; }
			set { cash = value; }
		}
		
		private static PlayerIOClient.Callback tu;
		
		public override void handler() {
			
			
			PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Load(PlayerDataManager.Instance.currRoledata.serverID, ()=>{
				
			}, null);
		}
	}
	
}
