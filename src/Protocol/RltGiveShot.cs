/*
 * Handles the server's give-shot message. Any open TipsInfoUI is destroyed, and
 * GameSceneLetrodUI.GiveShot is called only when that panel is open and it is not the local
 * player's turn.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 给他一杆
	/// </summary>
    public class RltGiveShot : RltProtocolBase
    {
        public RltGiveShot() { }

        public override void handler()
        {
			if (UIManager.Instance.ContainsUI ("TipsInfoUI")) {
				UIManager.Instance.DestroyUI("TipsInfoUI");
			}
			if(UIManager.Instance.ContainsUI ("GameSceneLetrodUI") && !DataManager.Instance.IsMyTurn)
			{
				((GameSceneLetrodUI)UIManager.Instance.GetUI ("GameSceneLetrodUI")).GiveShot();
			}

        }
    }
}
