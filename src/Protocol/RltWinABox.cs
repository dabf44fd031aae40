/*
 * Handles the server granting a box after a win. It shows the box on the battle-end screen if that
 * screen is open. For 8-ball and snooker it also logs a resource event that names the current
 * room's RoomType.
 */
using Network;
using SimpleJson;
using UnityEngine;
using UnityEngine.UI;
using Protocol;

namespace Protocol
{
	public class RltWinABox : RltProtocolBase
	{
		public RltWinABox ()
		{
		}

		public override void handler ()
		{
			if(UIManager.Instance.ContainsUI("BattleEndUI")){
				(UIManager.Instance.GetUI("BattleEndUI") as BattleEndUI).ShowGetBox();
			}

			if(DataManager.Instance.GameType == GameType.SingleOnline8Ball){
				// SingleRoomIndex must be a valid index into the config list of the current mode,
				// or the lookup throws.
				AnalyticsManager.Instance.ResourceGotEvent(4, 1, "win", JsonManager.Instance.singleRoomConfigure8Ball[NewGameManager.Instance.SingleRoomIndex].RoomType);
			}
			else if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker){
				AnalyticsManager.Instance.ResourceGotEvent(4, 1, "win", JsonManager.Instance.singleRoomConfigureSnooker[NewGameManager.Instance.SingleRoomIndex].RoomType);
			}
		}
	}
}
