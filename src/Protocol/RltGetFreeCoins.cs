/*
 * Handles the reply to a free-coins claim. On success it stores the server's current time as
 * FreeTime and closes the free-coins popup if it is open; on failure nothing changes.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	public class RltGetFreeCoins : RltProtocolBase
	{
		private bool success;
		
		public RltGetFreeCoins() {}
		
		public bool Success {
			get { return success; }
			set { success = value; }
		}
		
		public override void handler() {
			if(success){
				TimeManager.Instance.FreeTime = TimeManager.Instance.ServerTime;
				if( UIManager.Instance.ContainsUI("PopUpFreeCoinsUI"))
				{
					((PopUpFreeCoinsUI)UIManager.Instance.GetUI("PopUpFreeCoinsUI")).OnPressCloseHandler();
				}
			}
		}
	}
	
}
