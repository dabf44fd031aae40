/*
 * A pop-up for sending coins to or requesting gifts from friends, built from a vertical list of
 * row components. Show opens the all-friends tab, which creates 20 rows; the pool tab and the back
 * button destroy them. The select-all toggle is pushed to every row, and rows report back through
 * CheckSelect so the toggle turns off when any row is unchecked. Hide plays the exit tweens, and
 * PlayHideOutFinished destroys the pop-up.
 */
using System.Collections.Generic;
using UnityEngine;

public class PopUpSendFreeCoinsAndRequestGifts : BaseUI
{
	public UIGrid ListTrans;

	public UIScrollView Scrollview;

	public TweenPosition ShowIn;

	public TweenPosition HideOut;

	public TweenAlpha MaskTweenAlpha;

	public UIToggle selectALL;

	public UILabel titleLabel;

	public UIButton sendBtn;

	public UIButton requestBtn;

	public UISprite allFriend;

	public UILabel allFriendLabel;

	public UISprite poolFriend;

	public UILabel poolFriendLabel;

	private List<SendFreeCoinsAndRequestGiftsComponentUI> ListScript;

	private int StartY;

	/// <summary>
	/// Set from the select-all toggle. While false, CheckSelect does nothing.
	/// </summary>
	private bool isSelectAll;

	private void Awake()
	{
		ListScript = new List<SendFreeCoinsAndRequestGiftsComponentUI>();
		StartY = 0;
	}

	public override void Show()
	{
		InitData();
		OnPressALLFriendsHandler();
		ShowIn.PlayForward();
		MaskTweenAlpha.PlayForward();
	}

	public override void Hide()
	{
		HideOut.PlayForward();
		MaskTweenAlpha.PlayReverse();
	}

	public void PlayHideOutFinished()
	{
		UIManager.Instance.DestroyUI("PopUpSendFreeCoinsAndRequestGifts");
	}

	public void OnPressBackHandler()
	{
		// Rows are destroyed before hiding. Then the gift pop-up and the main top-right UI are
		// created.
		DestroyComponentUI();
		UIManager.Instance.Hide("PopUpSendFreeCoinsAndRequestGifts");
		UIManager.Instance.CreateUI("PopUpGiftUI");
		UIManager.Instance.CreateUI("MainRightTopUI");
	}

	public void OnPressALLFriendsHandler()
	{
		allFriend.spriteName = "tab_right";
		allFriendLabel.color = Color.white;
		poolFriend.spriteName = "tab_left";
		poolFriendLabel.color = Color.black;
		// Each switch to this tab rebuilds the 20 rows.
		CreateComponentUI();
	}

	public void OnPressPoolFriendsHandler()
	{
		allFriend.spriteName = "tab_right_";
		allFriendLabel.color = Color.black;
		poolFriend.spriteName = "tab_left_";
		poolFriendLabel.color = Color.white;
		DestroyComponentUI();
	}

	public void OnPressSendHandler()
	{
	}

	public void OnPressRequestHandler()
	{
	}

	public void OnPressSearchHandler()
	{
	}

	public void OnPressSelectAll()
	{
		int count = ListScript.Count;
		if (count <= 0)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			ListScript[i].toggle.value = selectALL.value;
			// The flag is set inside the loop, so with no rows it keeps its old value.
			isSelectAll = selectALL.value;
		}
	}

	public void InitData()
	{
	}

	public void CreateComponentUI()
	{
		// Only the list is cleared here; rows already built are not destroyed first.
		ListScript.Clear();
		for (int i = 0; i < 20; i++)
		{
			UIManager.Instance.CreateComponentUI("SendFreeCoinsAndRequestGiftsComponentUI", ListTrans.transform, i);
			ListScript.Add(UIManager.Instance.GetComponentUI("SendFreeCoinsAndRequestGiftsComponentUI", i) as SendFreeCoinsAndRequestGiftsComponentUI);
			// Layout is redone after each row is added, then the grid repositions once more at the
			// end.
			RestPosition();
			Scrollview.ResetPosition();
		}
		ListTrans.repositionNow = true;
		ListTrans.Reposition();
	}

	public void RestPosition()
	{
		int count = ListScript.Count;
		// Rows stack downward from StartY with an 8-unit gap: rows 60 high sit at 0, -68, -136.
		int num = StartY;
		for (int i = 0; i < count; i++)
		{
			ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x, num);
			num -= ListScript[i].BackGroundSpr.height + 8;
		}
	}

	private void DestroyComponentUI()
	{
		int count = ListScript.Count;
		// Rows are destroyed by index 0..count-1, matching the indices they were created with.
		for (int i = 0; i < count; i++)
		{
			UIManager.Instance.DestroyComponentUI("SendFreeCoinsAndRequestGiftsComponentUI", i);
		}
		ListScript.Clear();
	}

	public void CheckSelect()
	{
		bool value = true;
		int count = ListScript.Count;
		// Only while select-all is active. If any row is unchecked, select-all turns off. It is
		// never switched on here, because the method returns early when the flag is false.
		if (count <= 0 || !isSelectAll)
		{
			return;
		}
		for (int i = 0; i < count; i++)
		{
			if (!ListScript[i].toggle.value)
			{
				value = false;
			}
		}
		selectALL.value = value;
	}
}
