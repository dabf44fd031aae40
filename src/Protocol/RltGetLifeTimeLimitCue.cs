/*
 * Grants a time-limited cue reported by the server; an id of -1 means the grant failed, and the
 * handler only logs. Otherwise a new CueAsset is built from the id, the lifetime in minutes and
 * the grant time. It is added to the player's cue list, NewTimeLimitCue and the free-cue popup
 * list, equipped locally and on the server, and announced in a get-cue popup, with open panels
 * refreshed.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 获取限时球杆
	/// </summary>
	public class RltGetLifeTimeLimitCue : RltProtocolBase
	{
		private int id;
		private int minutes;
		private string gotTime;
		
		public RltGetLifeTimeLimitCue() {}
		
		public int Id {
			get { return id; }
			set { id = value; }
		}
		
		public int Minutes {
			get { return minutes; }
			set { minutes = value; }
		}
		
		public string GotTime {
			get { return gotTime; }
			set { gotTime= value; }
		}
		public override void handler() {
			if (id != -1) {
				CueAsset ca = new CueAsset();
				ca.UsedTimes = 0;
				ca.Id = id;
				// DateTime.Parse throws if gotTime is not a parsable date; at this point the cue
				// has not been added anywhere.
				ca.GotTime = System.DateTime.Parse(gotTime);
				ca.LifeTime = minutes;
				PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList.Add(ca);
				NewTimeLimitCue.Instance.WhenGetTimeLimitCue(ca);
				PopupFreeCueUI.CueAssets.Add(ca);
				
				PlayerDataManager.Instance.currRoledata.userbase.UsingCue = id;
				PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqChangeCue(id);
				
				
				UIManager.Instance.CreateUI("PopupGetCueUI");
				((PopupGetCueUI)UIManager.Instance.GetUI("PopupGetCueUI")).Init(ca.Id);
				if (UIManager.Instance.ContainsUI("MainRightTopUI")) {
					((MainRightTopUI)UIManager.Instance.GetUI("MainRightTopUI")).RefreshUI();
				}
				// The cue shop opens, with IsFristPage false, only when the activity popup's
				// sign-in panel is active.
				if (UIManager.Instance.ContainsUI("PopUpActivityUI") && ((PopUpActivityUI)UIManager.Instance.GetUI("PopUpActivityUI")).SignInUIObj.gameObject.activeSelf) {
					ShopCuesUI.IsFristPage = false;
					UIManager.Instance.CreateUI("ShopCuesUI");
				}
				if (UIManager.Instance.ContainsUI("PopupFriendUI") && ((PopupFriendUI)UIManager.Instance.GetUI("PopupFriendUI")).InviteObj.activeSelf ) {
					((PopupFriendUI)UIManager.Instance.GetUI("PopupFriendUI")).RefreshReward();
				}
				
				
			} else {
				LogHelper.Instance.Log("GetLifeTimeLimitCue:getFailed");
			}
			
			// Runs in both branches.
			LogHelper.Instance.Log("GetLifeTimeLimitCue:");
			
		}
		
	}
	
}
