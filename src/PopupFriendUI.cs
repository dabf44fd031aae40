/*
 * Runs a friends popup with three tabs: invite, friends list and search. Each tab handler first
 * resets all three tabs through SetDefaultBtn and then highlights its own tab. The invite and
 * friends tabs then start a coroutine that polls a FacebookHandler flag every frame, builds rows
 * through UIManager and keeps their scripts in InviteScript or FriendScript. Invite rows start
 * selected, and SecelAll, SelectChange and the UnSelectAll handlers keep IsSelect, row sprites,
 * the invite button and the tip in step. A per-server PlayerPrefs flag ending in GotInvitedReward
 * chooses the invite layout and whether the reward block shows.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class PopupFriendUI : PopUpMenuBaseUI
{
	public TweenScale UnSelectAllShowIn;

	public TweenScale UnSelectAllHideOut;

	public TweenAlpha UnSelectAllMaskAlpha;

	public UIPanel UnSelectAllPanel;

	public UISprite InviteSpr;

	public UIButton InviteBtnSpr;

	public UISprite FriendSpr;

	public UIButton FriendBtnSpr;

	public UISprite SearchSpr;

	public UIButton SearchBtnSpr;

	public GameObject TitleObj;

	public GameObject InviteObj;

	public GameObject FriendObj;

	public GameObject SearchObj;

	public Transform InviteTran;

	public UIGrid InviteNode;

	public GameObject NUllFriends;

	public UIButton InviteBtn;

	public Transform FriendTran;

	public UIGrid FriendNode;

	public Transform SearchTran;

	public UIGrid SearchNode;

	public UIPanel SearchSV;

	public GameObject Loadinng;

	public UIInput SearchName;

	public GameObject Friend_AddFriendObj;

	public GameObject Serach_NO;

	public GameObject SerachFriend;

	public GameObject RewardObj;

	public Animator RewardTitleAni;

	public UITexture CuesTex;

	public UISprite CueLevel;

	public UILabel CuesName;

	public UILabel ForceValue;

	public UILabel AimValue;

	public UILabel SpinValue;

	public UILabel TimeValue;

	public UILabel TraceValue;

	public UIPanel InvitePanel;

	public GameObject CueLimitObj;

	public GameObject TipObj;

	private int StartY;

	/// <summary>
	/// Captured once in Awake, before InitCuesData first moves the badge.
	/// </summary>
	private float CueLimitStartX;

	/// <summary>
	/// Tracks whether every invite row is selected. SecelAll flips it first, so the flipped value
	/// decides whether rows get selected or cleared.
	/// </summary>
	public bool SelectAll = true;

	public Dictionary<string, Texture2D> InviteIcons = new Dictionary<string, Texture2D>();

	public Dictionary<string, Texture2D> FriendIcons = new Dictionary<string, Texture2D>();

	/// <summary>
	/// WaitSearch waits until this is true, and SearchFriend sets it before starting WaitSearch.
	/// </summary>
	private bool SearchFinish;

	/// <summary>
	/// Pool of search rows. It grows only when a search returns more results than it holds, and
	/// rows beyond the current result count are hidden rather than removed.
	/// </summary>
	private List<FriendComponentUI> SearchScript;

	private List<FriendComponentUI> FriendScript;

	private List<InviteComponentUI> InviteScript;

	/// <summary>
	/// Results of the latest SearchFriend call, cleared at its start.
	/// </summary>
	private List<FriendMessage> Search;

	/// <summary>
	/// Rebuilt from the selected rows on every invite send.
	/// </summary>
	private List<string> InviteFriendId;

	/// <summary>
	/// The lists are created here, before any Show, so the tab handlers can call Clear and Add on
	/// them.
	/// </summary>
	private void Awake()
	{
	    this.UIName  = "PopupFriendUI";
		this.StartY = 0;
		this.CueLimitStartX = this.CueLimitObj.transform.localPosition.x;
		this.Search = new List<FriendMessage>();
		this.SearchScript = new List<FriendComponentUI>();
		this.InviteScript = new List<InviteComponentUI>();
		this.FriendScript = new List<FriendComponentUI>();
		this.InviteFriendId = new List<string>();
	}

	public override void Show()
	{
        NGUITools.SetActive(this.NUllFriends, false);
        NGUITools.SetActive(this.RewardObj, false);
        NGUITools.SetActive(this.Loadinng, false);
        NGUITools.SetActive(this.TitleObj, false);
        // The key is the server ID plus "FirstClick", so the first Show per server stores 1 and
        // hides the friends and search panels, and later Shows skip this block.
        if (PlayerPrefs.GetInt(PlayerDataManager.Instance.currRoledata.serverID + "FirstClick", 0) == 0)
        {
            PlayerPrefs.SetInt(PlayerDataManager.Instance.currRoledata.serverID + "FirstClick", 1);
            NGUITools.SetActive(this.FriendObj, false);
            NGUITools.SetActive(this.SearchObj, false);
        }
		// Show always opens on the invite tab, and its coroutine fills the list once the Facebook
		// data is ready.
		this.OnPressInviteHandler();
		this.InitCuesData();
		base.Show();
	}

	public override void Hide()
	{
		base.Hide();
	}

	/// <summary>
	/// Turns TitleObj on. WaitForCreateInviteComponentUI later shows InviteObj only while TitleObj
	/// is on and SearchObj is off, so if the user leaves the tab before loading ends, the invite
	/// panel stays hidden.
	/// </summary>
	public void OnPressInviteHandler()
	{
        NGUITools.SetActive(this.TitleObj, true);
		this.SetDefaultBtn();
		this.InviteSpr.spriteName = "Btn1";
		this.InviteBtnSpr.normalSprite = "Btn1";
		base.StartCoroutine(this.WaitForCreateInviteComponentUI());
	}

	/// <summary>
	/// Turns TitleObj off, which is the state WaitCreateFriendComponentUI checks before it shows
	/// FriendObj.
	/// </summary>
	public void OnPressFriendHandler()
	{
		FacebookHandler.Instance.GetServeridList();
        NGUITools.SetActive(this.TitleObj, false);
		this.SetDefaultBtn();
		this.FriendSpr.spriteName = "Btn1";
		this.FriendBtnSpr.normalSprite = "Btn1";
		base.StartCoroutine(this.WaitCreateFriendComponentUI());
	}

	/// <summary>
	/// Search opens at once with no loading wait. It clears the input and hides the no-result
	/// label, and because both TitleObj and SearchObj end up on, pending invite or friends
	/// coroutines won't reveal their panels over it.
	/// </summary>
	public void OnPressSearchHandler()
	{
		this.SetDefaultBtn();
        NGUITools.SetActive(this.Loadinng, false);
		this.Serach_NO.gameObject.SetActive(false);
		this.SearchName.value = string.Empty;
        NGUITools.SetActive(this.TitleObj, true);
        NGUITools.SetActive(this.SearchObj, true);
		this.SearchSpr.spriteName = "Btn1";
		this.SearchBtnSpr.normalSprite = "Btn1";
	}

	/// <summary>
	/// Every tab handler calls this first. It sets all three tabs to Btn2 and hides all three
	/// panels, and the caller then marks one tab with Btn1.
	/// </summary>
	private void SetDefaultBtn()
	{
		this.InviteSpr.spriteName = "Btn2";
		this.InviteBtnSpr.normalSprite = "Btn2";
		this.FriendSpr.spriteName = "Btn2";
		this.FriendBtnSpr.normalSprite = "Btn2";
		this.SearchSpr.spriteName = "Btn2";
		this.SearchBtnSpr.normalSprite = "Btn2";
        NGUITools.SetActive(this.InviteObj, false);
        NGUITools.SetActive(this.FriendObj, false);
        NGUITools.SetActive(this.SearchObj, false);
	}

	/// <summary>
	/// Toggle for select-all. When SelectAll becomes true, every row is selected and the invite
	/// button is enabled. When it becomes false before the reward is claimed, the rows stay
	/// selected and the UnSelectAll confirm panel plays instead. After the reward is claimed, the
	/// rows are cleared and the button is disabled. With no rows, only the tip and analytics run.
	/// </summary>
	public void SecelAll()
	{
		this.SelectAll = !this.SelectAll;
		for (int i = 0; i < this.InviteScript.Count; i++)
		{
			if (!this.SelectAll)
			{
				// The rows stay selected here; OnPressUnSelectAllCancel or OnPressUnSelectAllOK
				// decides what happens next.
				if (PlayerPrefs.GetInt(PlayerDataManager.Instance.currRoledata.serverID + "GotInvitedReward", 0) == 0)
				{
					this.UnSelectAllShowIn.PlayForward();
					this.UnSelectAllPanel.depth += 100;
				}
				else
				{
					this.InviteScript[i].IsSelect = false;
					this.InviteBtn.isEnabled = false;
					this.InviteScript[i].Bg.spriteName = "底图-别人@2x";
					this.InviteScript[i].BG.normalSprite = "底图-别人@2x";
				}
			}
			else
			{
				this.InviteScript[i].IsSelect = true;
				this.InviteBtn.isEnabled = true;
				this.InviteScript[i].Bg.spriteName = "Select";
				this.InviteScript[i].BG.normalSprite = "Select";
			}
		}
		// The tip here depends on the row count, not on how many rows are selected. For example, 5
		// rows shows the tip and 12 rows hides it.
		if (this.InviteScript.Count < 10)
		{
			NGUITools.SetActive(this.TipObj, true);
		}
		else
		{
			NGUITools.SetActive(this.TipObj, false);
		}
		AnalyticsManager.Instance.CustomEvent("number", "selectall", "all", 1L);
	}

	/// <summary>
	/// Run after a row toggles. It repaints every row from IsSelect, counts the selected rows and
	/// derives SelectAll and the button state. For example, with 12 rows and 9 selected, SelectAll
	/// is false, the button is enabled and the tip shows since 9 &lt; 10. With all 12 selected, the
	/// tip is left as it was.
	/// </summary>
	public void SelectChange()
	{
		int num = 0;
		for (int i = 0; i < this.InviteScript.Count; i++)
		{
			if (this.InviteScript[i].IsSelect)
			{
				this.InviteScript[i].Bg.spriteName = "Select";
				this.InviteScript[i].BG.normalSprite = "Select";
				num++;
			}
			else
			{
				this.InviteScript[i].Bg.spriteName = "底图-别人@2x";
				this.InviteScript[i].BG.normalSprite = "底图-别人@2x";
			}
		}
		if (num == this.InviteScript.Count)
		{
			this.SelectAll = true;
			this.InviteBtn.isEnabled = true;
		}
		else
		{
			this.SelectAll = false;
			if (num == 0)
			{
				this.InviteBtn.isEnabled = false;
			}
			else
			{
				this.InviteBtn.isEnabled = true;
			}
			if (num < 10)
			{
				NGUITools.SetActive(this.TipObj, true);
			}
			else
			{
				NGUITools.SetActive(this.TipObj, false);
			}
		}
	}

	/// <summary>
	/// Sets the layout first, then yields each frame until MarkInvitable is true, then builds the
	/// rows.
	/// </summary>
	private IEnumerator WaitForCreateInviteComponentUI()
	{
        NGUITools.SetActive(this.Loadinng, true);
		// Before the reward is claimed, the list gets a 210-high clip area placed lower, leaving
		// room for the reward block. After it is claimed, the area is 420 high. In both cases the
		// width is the current view width times screenRationToNormal.
		if (PlayerPrefs.GetInt(PlayerDataManager.Instance.currRoledata.serverID + "GotInvitedReward", 0) == 0)
		{
			this.InvitePanel.transform.localPosition = new Vector3(0f, -150f, 0f);
			this.InvitePanel.SetRect(0f, 0f, this.InvitePanel.GetViewSize().x * UIManager.screenRationToNormal, 210f);
			this.InviteNode.transform.localPosition = new Vector3(this.InviteNode.transform.localPosition.x, 60f, 0f);
			this.InvitePanel.clipOffset = new Vector2(0f, 0f);
            NGUITools.SetActive(this.RewardObj, true);
		}
		else
		{
            NGUITools.SetActive(this.RewardObj, false);
			this.InvitePanel.transform.localPosition = new Vector3(0f, -45f, 0f);
			this.InvitePanel.SetRect(0f, 0f, this.InvitePanel.GetViewSize().x * UIManager.screenRationToNormal, 420f);
			this.InvitePanel.clipOffset = new Vector2(0f, 0f);
			this.InviteNode.transform.localPosition = new Vector3(this.InviteNode.transform.localPosition.x, 163.8f, 0f);
		}
		while (!FacebookHandler.Instance.MarkInvitable)
		{
			yield return null;
		}
		// Cleared before rebuilding, so each InviteScript index matches the i passed to UIManager
		// for that row.
		this.InviteScript.Clear();
		int num = 0;
		// Capped at 50 rows. With 80 invitable friends, 50 rows are built. With 0, the empty
		// notice and the tip show and the invite button is disabled.
		num = Mathf.Min(50, FacebookHandler.Instance.InvitableFriendsMessage.Count);
		if (num <= 0)
		{
            NGUITools.SetActive(this.NUllFriends, true);
            NGUITools.SetActive(this.TipObj, true);
			this.InviteBtn.isEnabled = false;
		}
		else
		{
			for (int i = 0; i < num; i++)
			{
				UIManager.Instance.CreateComponentUI("InviteComponentUI", this.InviteTran, i);
				this.InviteScript.Add(UIManager.Instance.GetComponentUI("InviteComponentUI", i) as InviteComponentUI);
				this.InviteScript[i].InitData(FacebookHandler.Instance.InvitableFriendsMessage[i].FBid, FacebookHandler.Instance.InvitableFriendsMessage[i].iconUrl, FacebookHandler.Instance.InvitableFriendsMessage[i].nickName);
				this.InviteScript[i].IsSelect = true;
				this.InviteScript[i].Bg.spriteName = "Select";
				this.InviteScript[i].BG.normalSprite = "Select";
			}
			if (this.InviteScript.Count < 10)
			{
				NGUITools.SetActive(this.TipObj, true);
			}
			else
			{
				NGUITools.SetActive(this.TipObj, false);
			}
		}
		this.InviteNode.cellWidth = 480f * UIManager.screenRationToNormal;
        NGUITools.SetActive(this.Loadinng, false);
		// Shows the invite panel only if the invite tab is still current.
		if (this.TitleObj.activeSelf && !this.SearchObj.activeSelf)
		{
            NGUITools.SetActive(this.InviteObj, true);
		}
	}

	/// <summary>
	/// Collects the ids of the selected rows in row order and hands them to SendInviteMessage. The
	/// analytics that follow depend only on the Eventmanager state checks, not on how many ids were
	/// sent.
	/// </summary>
	public void OnpressInviteFriendHandler()
	{
		this.InviteFriendId.Clear();
		for (int i = 0; i < this.InviteScript.Count; i++)
		{
			if (this.InviteScript[i].IsSelect)
			{
				this.InviteFriendId.Add(this.InviteScript[i].id);
			}
		}
		FacebookHandler.Instance.SendInviteMessage(this.InviteFriendId);
		if (Eventmanager.Instance.OnState(16L))
		{
			AnalyticsManager.Instance.CustomEvent("number", "FromFB_Invite", "all", 1L);
			FacebookHandler.Instance.AlikeLog("print_Invite", 0f);
			AnalyticsManager.Instance.LogScreen("Invite");
		}
		if (Eventmanager.Instance.OnState(32L))
		{
			AnalyticsManager.Instance.CustomEvent("number", "FromGuest_Invite", "all", 1L);
			AnalyticsManager.Instance.LogScreen("Invite");
		}
	}

	/// <summary>
	/// Adding a friend leads to the invite tab.
	/// </summary>
	public void OnpressAddFriendHandler()
	{
		this.OnPressInviteHandler();
	}

	/// <summary>
	/// Row 0 is always the local player, so rows number friends + 1. FriendScript is cleared once
	/// the list has loaded, so opening the tab again rebuilds the rows.
	/// </summary>
	private IEnumerator WaitCreateFriendComponentUI()
	{
        NGUITools.SetActive(this.Loadinng, true);
		while (!FacebookHandler.Instance.MarkLoadNextTotalWinning)
		{
			yield return null;
		}
		this.FriendScript.Clear();
		int num = 0;
		num = FacebookHandler.Instance.GameFriendMList.Count + 1;
		for (int i = 0; i < num; i++)
		{
			UIManager.Instance.CreateComponentUI("FriendComponentUI", this.FriendTran, i);
			this.FriendScript.Add(UIManager.Instance.GetComponentUI("FriendComponentUI", i) as FriendComponentUI);
			if (i == 0)
			{
				this.FriendScript[i].InitData(string.Empty, string.Empty, PlayerDataManager.Instance.currRoledata.userbase.IconUrl, PlayerDataManager.Instance.currRoledata.userbase.NickName, PlayerDataManager.Instance.currRoledata.userbase.Level, PlayerDataManager.Instance.currRoledata.playerContestAssets.TotalWinnings);
				this.FriendScript[i].ChallengeBtn.SetActive(false);
				this.FriendScript[i].BG.spriteName = "底图-自己@2x";
				// A copy of i for the callback. The loop variable keeps changing, so without the
				// copy a late callback would index past row 0.
				int index = i;
                PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl, delegate(Texture2D icon)
                {
                    this.FriendScript[index].HeadIcon.mainTexture = icon;
                    return;
                }, -1f);
			}
			else
			{
				// GameFriendMList is read at i - 1 because row 0 is the local player.
				this.FriendScript[i].InitData(FacebookHandler.Instance.GameFriendMList[i - 1].FBid, FacebookHandler.Instance.GameFriendMList[i - 1].id, FacebookHandler.Instance.GameFriendMList[i - 1].iconUrl, FacebookHandler.Instance.GameFriendMList[i - 1].nickName, FacebookHandler.Instance.GameFriendMList[i - 1].level, FacebookHandler.Instance.GameFriendMList[i - 1].Totalwinnings);
				this.FriendScript[i].BG.spriteName = "底图-别人@2x";
			}
			this.FriendScript[i].InviteBtn.SetActive(false);
		}
		this.FriendNode.repositionNow = true;
		this.FriendNode.cellWidth = 980f * UIManager.screenRationToNormal;
		if (FacebookHandler.Instance.GameFriendMList.Count == 0)
		{
            NGUITools.SetActive(this.Friend_AddFriendObj, true);
		}
		else
		{
            NGUITools.SetActive(this.Friend_AddFriendObj, false);
		}
        NGUITools.SetActive(this.Loadinng, false);
		// Shows the friends panel only if the friends tab is still current, meaning TitleObj is
		// off and search is not open.
		if (!this.TitleObj.activeSelf && !this.SearchObj.activeSelf)
		{
            NGUITools.SetActive(this.FriendObj, true);
		}
	}

	/// <summary>
	/// Case-insensitive substring match of the trimmed input against nicknames, first over
	/// invitable friends and then over game friends, each only once its loaded flag is set. An
	/// empty input matches every name, since every string contains the empty string.
	/// </summary>
	public void SearchFriend()
	{
		this.Search.Clear();
		string searchText = this.SearchName.value.Trim();
		if (FacebookHandler.Instance.MarkInvitable)
		{
			for (int i = 0; i < FacebookHandler.Instance.InvitableFriendsMessage.Count; i++)
			{
				if (FacebookHandler.Instance.InvitableFriendsMessage[i].nickName.ToLower().Trim().Contains(searchText.ToLower().Trim()))
				{
					this.Search.Add(FacebookHandler.Instance.InvitableFriendsMessage[i]);
				}
			}
		}
		if (FacebookHandler.Instance.MarkLoadNextTotalWinning)
		{
			for (int j = 0; j < FacebookHandler.Instance.GameFriendMList.Count; j++)
			{
				if (FacebookHandler.Instance.GameFriendMList[j].nickName.ToLower().Trim().Contains(searchText.ToLower().Trim()))
				{
					this.Search.Add(FacebookHandler.Instance.GameFriendMList[j]);
				}
			}
		}
		this.SearchFinish = true;
		base.StartCoroutine(this.WaitSearch());
	}

	private IEnumerator WaitSearch()
	{
		while (!this.SearchFinish)
		{
			yield return null;
		}
		// Zero results show the no-result label and hide the result list.
		if (this.Search.Count <= 0)
		{
			this.Serach_NO.gameObject.SetActive(true);
			this.SerachFriend.gameObject.SetActive(false);
		}
		else
		{
			this.SerachFriend.gameObject.SetActive(true);
			this.Serach_NO.gameObject.SetActive(false);
			this.CreateSearchFriendComponentUI();
		}
		yield break;
	}

	/// <summary>
	/// Reuses pooled rows and creates one only when num reaches the pool size. For example,
	/// searches returning 5, 2 and then 7 results create 5 rows; then reuse 2 and hide 3; then
	/// reuse 5 and create 2 more.
	/// </summary>
	private void CreateSearchFriendComponentUI()
	{
		int i = 0;
		int num = 0;
		i = this.Search.Count;
		for (int j = 0; j < i; j++)
		{
			if (this.SearchScript.Count == num)
			{
				UIManager.Instance.CreateComponentUI("FriendComponentUI", this.SearchTran, num);
				this.SearchScript.Add(UIManager.Instance.GetComponentUI("FriendComponentUI", num) as FriendComponentUI);
			}
            NGUITools.SetActive(this.SearchScript[num].gameObject, true);
			this.SearchScript[num++].InitData(this.Search[j].FBid, this.Search[j].id, this.Search[j].iconUrl, this.Search[j].nickName, this.Search[j].level, this.Search[j].Totalwinnings);
			// j equals num - 1 here, so this is the row just filled. People not in the game-friend
			// list lose their level, winnings and challenge button.
			if (!this.CheckIsGameFriend(this.SearchScript[j].id))
			{
				this.SearchScript[j].LevelObj.SetActive(false);
				this.SearchScript[j].TotalWinning.SetActive(false);
				this.SearchScript[j].ChallengeBtn.SetActive(false);
			}
			this.SearchScript[j].BG.spriteName = "底图-别人@2x";
		}
		this.SearchNode.repositionNow = true;
		this.SearchNode.cellWidth = 980f * UIManager.screenRationToNormal;
		// Resets the grid and scroll view positions so each new result list starts at the top.
		this.SearchNode.transform.localPosition = new Vector3(0f, 180f, 0f);
		this.SearchSV.transform.localPosition = new Vector3(0f, -150f, 0f);
		this.SearchSV.clipOffset = new Vector2(0f, 0f);
		// Hides the leftover pooled rows from an earlier, longer search.
		for (int k = num; k < this.SearchScript.Count; k++)
		{
            NGUITools.SetActive(this.SearchScript[k].gameObject, false);
		}
	}

	/// <summary>
	/// Linear scan of GameFriendMList by id, which returns false if that list is empty.
	/// </summary>
	private bool CheckIsGameFriend(string id)
	{
		for (int i = 0; i < FacebookHandler.Instance.GameFriendMList.Count; i++)
		{
			if (FacebookHandler.Instance.GameFriendMList[i].id == id)
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Destroys rows by the same indices 0 to Count - 1 that CreateSearchFriendComponentUI
	/// registered them under.
	/// </summary>
	private void DestroySearchFriendUI()
	{
		for (int i = 0; i < this.SearchScript.Count; i++)
		{
			UIManager.Instance.DestroyComponentUI("FriendComponentUI", i);
		}
	}

	/// <summary>
	/// Grants the cue once per server ID. The flag is set before the cue is applied, so a second
	/// call does nothing, and the invite tab switches to its claimed layout the next time it is
	/// built.
	/// </summary>
	public static void ClaimFreeCue()
	{
		if (PlayerPrefs.GetInt(PlayerDataManager.Instance.currRoledata.serverID + "GotInvitedReward", 0) == 0)
		{
			PlayerPrefs.SetInt(PlayerDataManager.Instance.currRoledata.serverID + "GotInvitedReward", 1);
			NewTimeLimitCue.Instance.OnPressUseBtn(PopupFreeCueUI.FreeCueAssets());
		}
	}

	/// <summary>
	/// Closing the confirm panel restores SelectAll to true, and the rows stay selected.
	/// </summary>
	public void OnPressUnSelectAllClose()
	{
		this.SelectAll = true;
		this.HideSelectAllUI();
		AnalyticsManager.Instance.CustomEvent("number", "selectall_close", "all", 1L);
	}

	/// <summary>
	/// Sends invites to every row still selected, which is every row when the panel was opened by
	/// SecelAll.
	/// </summary>
	public void OnPressUnSelectAllOK()
	{
		this.HideSelectAllUI();
		this.OnpressInviteFriendHandler();
		AnalyticsManager.Instance.CustomEvent("number", "selectall_ok", "all", 1L);
	}

	/// <summary>
	/// Deselects every row, disables the invite button and shows the tip, just as a claimed-reward
	/// deselect does.
	/// </summary>
	public void OnPressUnSelectAllCancel()
	{
		this.SelectAll = false;
		for (int i = 0; i < this.InviteScript.Count; i++)
		{
			this.InviteScript[i].IsSelect = false;
			this.InviteScript[i].Bg.spriteName = "底图-别人@2x";
			this.InviteScript[i].BG.normalSprite = "底图-别人@2x";
		}
		this.InviteBtn.isEnabled = false;
		NGUITools.SetActive(this.TipObj, true);
		this.HideSelectAllUI();
		AnalyticsManager.Instance.CustomEvent("number", "selectall_cancel", "all", 1L);
	}

	private void HideSelectAllUI()
	{
		this.UnSelectAllHideOut.PlayForward();
		this.UnSelectAllMaskAlpha.PlayReverse();
	}

	/// <summary>
	/// Fills the reward cue card for PopupFreeCueUI.CueId: the texture from Resources, the level
	/// sprite, the localized name and the five attribute strings from GetAttributeStr.
	/// </summary>
	private void InitCuesData()
	{
		this.CuesTex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + PopupFreeCueUI.CueId);
		this.CueLevel.spriteName = MathHelper.Instance.GetCuesLevel(PopupFreeCueUI.CueId);
		CueConfigure cueConfigure = JsonManager.Instance.findCueByID(PopupFreeCueUI.CueId);
		this.CuesName.text = string.Format(JsonManager.Instance.languageConfigure[(int)cueConfigure.Name], JsonManager.Instance.languageConfigure[46]);
		// Moves the limit badge right by the name label's width, from its starting position, so
		// repeated calls place it the same way.
		this.CueLimitObj.transform.localPosition = new Vector3(this.CueLimitStartX + (float)this.CuesName.width, this.CueLimitObj.transform.localPosition.y, 0f);
		this.ForceValue.text = JsonManager.Instance.GetAttributeStr((int)cueConfigure.Force);
		this.AimValue.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Aim);
		this.SpinValue.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Spin);
		this.TimeValue.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Time);
		this.TraceValue.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Trace);
	}

	/// <summary>
	/// Acts only once the reward flag is 1. It rebuilds the invite tab so the list takes the taller
	/// claimed layout and the reward block hides.
	/// </summary>
	public void RefreshReward()
	{
		if (PlayerPrefs.GetInt(PlayerDataManager.Instance.currRoledata.serverID + "GotInvitedReward", 0) == 1)
		{
			this.OnPressInviteHandler();
		}
	}
}
