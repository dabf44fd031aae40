/*
 * A pop-up menu component whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class ShopChatPacksUI : PopUpMenuBaseUI {

	void Start () {
	
	}
	
	void Update () {
	
	}
}
