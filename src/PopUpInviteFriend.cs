/*
 * Invite-friend popup that lists SendFreeCoinsAndRequestGiftsComponentUI rows under a UIGrid with
 * a select-all toggle. Show builds the rows and plays the slide-in and mask fade. Back destroys
 * the rows, hides this popup and recreates PopUpGiftUI and MainRightTopUI. Hide plays HideOut, and
 * PlayHideOutFinished destroys the popup.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class PopUpInviteFriend : BaseUI
{
		public UIGrid ListTrans;
		public UIScrollView Scrollview;
		public TweenPosition ShowIn;		
		public TweenPosition HideOut;
		public TweenAlpha MaskTweenAlpha;
		public UIToggle selectALL;
		private int StartY;
		private bool isSelectAll;
		private List<SendFreeCoinsAndRequestGiftsComponentUI> ListScript;
		
		private void Awake ()
		{
				ListScript = new List<SendFreeCoinsAndRequestGiftsComponentUI> ();

			StartY = 0;
		}
		
		public override void Show ()
		{

				CreateComponentUI ();
				ShowIn.PlayForward ();
				MaskTweenAlpha.PlayForward ();
				
		}
		
		public override void Hide ()
		{

				HideOut.PlayForward ();
				MaskTweenAlpha.PlayReverse ();
		}
		
		public void PlayHideOutFinished ()
		{
				UIManager.Instance.DestroyUI ("PopUpInviteFriend");
		}
		public void OnPressBackHandler(){
		DestroyComponentUI();
		UIManager.Instance.Hide("PopUpInviteFriend");
		UIManager.Instance.CreateUI("PopUpGiftUI");
		UIManager.Instance.CreateUI("MainRightTopUI");
		}

	public void OnPressInviteHandler(){
		LogHelper.Instance.Log("InviteHandler");
		}
	
	/// <summary>
	/// Copies the select-all state to every row and records it in isSelectAll; an empty list leaves
	/// both unchanged.
	/// </summary>
	public void OnPressSelectAll(){
		int Length = ListScript.Count;
		if(Length <= 0){
			return;
		}
		for(int i = 0;i<Length;i++){
			ListScript[i].toggle.value = selectALL.value;
			isSelectAll = selectALL.value;
		}
	}

	/// <summary>
	/// Runs only after select-all was turned on; it sets the select-all toggle to true when every
	/// row is checked and to false if any is not.
	/// </summary>
	public void CheckSelect(){
		bool allToggle = true;
		int Length = ListScript.Count;
		if(Length <= 0||!isSelectAll){
			return;
		}
		for(int i = 0; i< Length;i++){
			if(!ListScript[i].toggle.value){
			allToggle = false;
		}
	}
	selectALL.value= allToggle;
	}

		public void CreateComponentUI ()
		{
		ListScript.Clear();
		// The row count is fixed at 20.
		for (int i = 0; i < 20; i++) {
			UIManager.Instance.CreateComponentUI ("SendFreeCoinsAndRequestGiftsComponentUI", ListTrans.transform , i);
			ListScript.Add (UIManager.Instance.GetComponentUI ("SendFreeCoinsAndRequestGiftsComponentUI", i) as SendFreeCoinsAndRequestGiftsComponentUI);
			RestPosition ();
			Scrollview.ResetPosition ();
		}
		// After the manual stacking, the grid lays the rows out again.
		ListTrans.repositionNow = true;
	    ListTrans.Reposition();
	}
	
	public void RestPosition ()
	{
		int Length = ListScript.Count;
		int StartHeight = StartY;
		
		for (int i = 0; i < Length; i++) {
			ListScript [i].transform.localPosition = new Vector3 (ListScript [i].transform.localPosition.x, StartHeight);
			StartHeight -= ListScript [i].BackGroundSpr.height + 8;
		}
		
	}
	
	private void DestroyComponentUI ()
	{
		int count = ListScript.Count;
		for (int i = 0; i < count; i++) {
			UIManager.Instance.DestroyComponentUI ("SendFreeCoinsAndRequestGiftsComponentUI", i);
		}
	}
}
