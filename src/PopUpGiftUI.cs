/*
 * Gift popup with send and inbox tabs. Show opens the send tab, plays the slide-in and mask fade
 * and hides the main-menu panels. The inbox tab builds count GiftComponentUI rows through
 * UIManager and stacks them with RestPosition. The free-coins, request and invite actions destroy
 * the rows, hide this popup and open another. Hide plays HideOut, whose end handler
 * PlayHideOutFinished destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;

public class PopUpGiftUI : BaseUI
{
		public TweenAlpha MaskTweenAlpha;
		public TweenPosition ShowIn;
		public TweenPosition HideOut;
		public Transform ListTrans;
		
		public UIScrollView Scrollview;
		
		public UILabel sendGiftBtnLabel;
		public UISprite sendGift;
		public UISprite sendGiftIcon;
		public GameObject sendGiftObj;
		
		public UILabel inboxBtnLabel;
		public UISprite inbox;
		public UISprite inboxIcon;
		public GameObject inboxObj;
		public GameObject inboxCenterObj;

		public GameObject scrollObj;

		private List<GiftComponentUI> ListScript;
		
		private int StartY;
		public int count = 5;
		
		private void Awake ()
		{
		ListScript = new List<GiftComponentUI> ();
		StartY = 0;
		}
		
		public override void Show ()
		{
		OnPressSendGiftHandler ();
		ShowIn.PlayForward ();
		    MaskTweenAlpha.PlayForward();
				UIManager.Instance.Hide ("MainLeftBottomUI");
				UIManager.Instance.Hide ("MainLeftTopUI");
				(UIManager.Instance.GetUI ("MainRightTopUI") as MainRightTopUI).OnFinished ();
				UIManager.Instance.Hide ("MainRightTopUI");
				UIManager.Instance.Hide ("MainCenter2DUI");

				
		}
		
		public override void Hide ()
		{

				HideOut.PlayForward ();
				MaskTweenAlpha.PlayReverse ();
		}
		
		public void OnPressCloseHandler ()
		{
				UIManager.Instance.Hide ("PopUpGiftUI");
				UIManager.Instance.Show ("MainLeftBottomUI");
				UIManager.Instance.Show ("MainLeftTopUI");
				UIManager.Instance.Hide ("MainRightTopUI");
				UIManager.Instance.Show ("MainCenter2DUI");
		}

	public void OnPressSendGiftHandler()
	{
		// The two tab handlers swap sprite names, label colours and active content so the
		// white-labelled tab is the selected one.
		DestroyComponentUI ();
		sendGift.spriteName = "tab_left_";
		sendGiftIcon.spriteName = "send";
		sendGiftBtnLabel.color = Color.white;
		sendGiftObj.SetActive (true);

		inbox.spriteName = "tab_right_";
		inboxIcon.spriteName = "gift";
		inboxBtnLabel.color = Color.black;
		inboxObj.SetActive (false);

	}
	
	public void OnPressInboxHandler()
	{
		sendGift.spriteName = "tab_left";
		sendGiftIcon.spriteName = "send-";
		sendGiftBtnLabel.color = Color.black;
		sendGiftObj.SetActive (false);
		
		inbox.spriteName = "tab_right";
		inboxIcon.spriteName = "gift-";
		inboxBtnLabel.color = Color.white;
		CreateGift ();
		inboxObj.SetActive (true);
	}
	
	public void PlayHideOutFinished ()
	{
		UIManager.Instance.DestroyUI ("PopUpGiftUI");
	}
	public void OnPressSendFreeCoinsHandler(){
		DestroyComponentUI();
		UIManager.Instance.Hide("PopUpGiftUI");
		UIManager.Instance.Hide("MainRightTopUI");
		UIManager.Instance.CreateUI("PopUpSendFreeCoinsAndRequestGifts");

		}

	public void OnPressRequestGifts(){
		DestroyComponentUI();
		UIManager.Instance.Hide("PopUpGiftUI");
		UIManager.Instance.Hide("MainRightTopUI");
		UIManager.Instance.CreateUI("PopUpSendFreeCoinsAndRequestGifts");
		}
	public void OnPressInviteFriendsHandler(){
		DestroyComponentUI();
		UIManager.Instance.Hide("PopUpGiftUI");
		UIManager.Instance.Hide("MainRightTopUI");
		UIManager.Instance.CreateUI("PopUpInviteFriend");
		
		}

	public void CreateGift(  ){
		// Rows are created by index i, so GetComponentUI(i) fetches the row just made; the list is
		// cleared first so indices match positions.
		ListScript.Clear();
		// Zero or a negative count shows inboxCenterObj instead of the scroll view.
		if(count > 0){
			inboxCenterObj.SetActive(false);
			scrollObj.SetActive(true);
			for (int i = 0; i < count; i++) {
				UIManager.Instance.CreateComponentUI ("GiftComponentUI", ListTrans, i);
				ListScript.Add (UIManager.Instance.GetComponentUI ("GiftComponentUI", i) as GiftComponentUI);
				// Repositioning inside the loop lays out every row added so far, each time a row
				// is added.
				RestPosition ();
				Scrollview.ResetPosition ();
			}
		}else{
			inboxCenterObj.SetActive(true);
			scrollObj.SetActive(false);
		}
		
	}
	
	public void RestPosition ()
	{
		// The top row sits at StartY (0) and each next row moves down by the previous row's
		// BackGroundSpr height plus 8, so heights of 100 give y 0, -108, -216.
		int Length = ListScript.Count;
		int StartHeight = StartY;
		
		for (int i = 0; i < Length; i++) {
			ListScript [i].transform.localPosition = new Vector3 (ListScript [i].transform.localPosition.x, StartHeight);
				StartHeight -= ListScript [i].BackGroundSpr.height + 8;
		}
		
	}
	
	private void DestroyComponentUI ()
	{
		// This local count shadows the field; rows are destroyed by index 0 to ListScript.Count -
		// 1 and the list itself is left as is.
		int count = ListScript.Count;
		for (int i = 0; i < count; i++) {
			UIManager.Instance.DestroyComponentUI ("GiftComponentUI", i);
		}
	}
}
