/*
 * Drives a cue shop popup with four tabs: coin-priced cues, jewel-priced cues, treasure cues and
 * the player's owned cues. A tab press restyles the tab buttons, expires any lapsed time-limited
 * cue, then calls ChangePage, which loads owned cues if needed and runs CreateComponents.
 * CreateComponents filters the tab's ids into RealContainsCuesID, orders them with one of three
 * sorters, and binds at most six recycled row components. Update then scrolls through longer lists
 * by shifting the list transform and panel clip one row at a time and rebinding every row to a
 * neighbouring index.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ShopCuesUI : PopUpMenuBaseUI
{
	public UILabel coinsLabel;

	public UILabel cashLabel;

	public Transform AutoRepairTrans;

	public UISprite Coins;

	public UIButton CoinsBtnSpr;

	public UILabel CoinsLabel;

	public UISprite Jewels;

	public UIButton JewelsBtnSpr;

	public UILabel JewelsLabel;

	public UISprite Treasure;

	public UIButton TreasureBtnSpr;

	public UILabel TreasureLabel;

	public UISprite Owned;

	public UIButton OwnedBtnSpr;

	public UILabel OwnedLabel;

	public Transform ListTrans;

	public UIScrollView Scrollview;

	public UIPanel Panel;

	/// <summary>
	/// Owned cues start with the time-limited cues already held; ChangePage fetches from the server
	/// only when this list is still empty.
	/// </summary>
	public Material[] Mats;

	public UISprite AutoRepair_On;

	public UISprite AutoRepair_Off;

	public GameObject AutoRepair;

	[NonSerialized]
	public int currentPage;

	[NonSerialized]
	public List<ShopCuesComponentUI> ListScript;

	/// <summary>
	/// Ordered cue ids for the current tab; each row's realIndex is a position in this list.
	/// </summary>
	private List<int> RealContainsCuesID;

	public const int CoinsPage = 0;

	public const int JewelsPage = 1;

	public const int TreasurePage = 2;

	public const int OwnedPage = 3;

	public PlayerCuesAssets OwnedCues;

	[NonSerialized]
	public int ExpendRealIndex = -1;

	/// <summary>
	/// Number of pooled row components; Update assumes exactly this many exist before it scrolls.
	/// </summary>
	private int maxSize = 6;

	/// <summary>
	/// Not cleared by CreateComponents, so ids gathered on earlier Owned visits stay in it.
	/// </summary>
	private List<int> ownedCuesId = new List<int>();

	private List<int> TreasureCuesId = new List<int>();

	public int LastCuesID;

	public int BuyCuesId;

	public static bool IsFristPage = true;

	public static float discount;

	/// <summary>
	/// Baseline list y; Update compares the list's current y against this to decide when to recycle
	/// rows.
	/// </summary>
	private float startY = 161f;

	/// <summary>
	/// Total stacked row height written by ResetPosition; it stays negative until the first layout,
	/// which keeps Update idle.
	/// </summary>
	private float sumY = -1f;

	public Animator CoinsAddAni;

	public Animator CashAddAni;

	private void Awake()
	{
		UIName = "ShopCuesUI";
		ListScript = new List<ShopCuesComponentUI>();
		RealContainsCuesID = new List<int>();
		OwnedCues = new PlayerCuesAssets();
		currentPage = -1;
		if (OwnedCues.CuesList == null)
		{
			OwnedCues.CuesList = new List<CueAsset>();
		}
		for (int i = 0; i < NewTimeLimitCue.Instance.MyCueList.Count; i++)
		{
			OwnedCues.CuesList.Add(NewTimeLimitCue.Instance.MyCueList[i]);
		}
		// Coin and cash labels show the player's current balances from the moment the popup is
		// created.
		Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
		TechnologyConfigure technologyConfigure = JsonManager.Instance.technologyConfigure[6];
		// The discount is the level's effect value scaled by 0.3; with an effect of 0.5 it becomes
		// 0.15.
		int num = MathHelper.Instance.CalculateTechLevel(technologyConfigure, PlayerDataManager.Instance.currRoledata.playerTechAssets.Coins);
		discount = technologyConfigure.Effect[num] * 0.3f;
	}

	public override void Show()
	{
		// Static, so the choice between the Coins and Owned tabs persists across popup instances.
		if (IsFristPage)
		{
			OnPressCoinsHandler();
		}
		else
		{
			OnPressOwnedButtonHandler();
		}
		base.Show();
	}

	public void OnPressAutoRepairButtonHandler()
	{
		UIManager.Instance.CreateUI("ItemTipsUI", AutoRepairTrans, true);
		(UIManager.Instance.GetUI("ItemTipsUI") as ItemTipsUI).Init(629, ItemTipsMode.UP);
	}

	private bool CheckOwned(int CueId)
	{
        // Linear scan by Id; duplicates in the owned list do not change the result.
        for (int i = 0; i < OwnedCues.CuesList.Count; i++)
		{
			if (OwnedCues.CuesList[i].Id == CueId)
			{
				return true;
			}
		}
		return false;
	}

	private void CreateComponents()
	{
		int num = 0;
		switch (currentPage)
		{
		// First pass only counts the source list for the tab; an unknown page leaves num at 0, so
		// nothing is listed.
		case 0:
			num = JsonManager.Instance.cuesShopConfigure.CoinsTabID.Count;
			break;
		case 1:
			num = JsonManager.Instance.cuesShopConfigure.JewelsTabID.Count;
			break;
		case 2:
			num = JsonManager.Instance.cuesShopConfigure.TreasureTabID.Count;
			break;
		case 3:
			num = OwnedCues.CuesList.Count;
			break;
		}
		RealContainsCuesID.Clear();
		TreasureCuesId.Clear();
		// On pages 2 and 3, ids collect in TreasureCuesId or ownedCuesId, and the sorter then
		// rebuilds RealContainsCuesID from them.
		for (int i = 0; i < num; i++)
		{
			switch (currentPage)
			{
			case 0:
				if (!CheckOwned(JsonManager.Instance.cuesShopConfigure.CoinsTabID[i]))
				{
					RealContainsCuesID.Add(JsonManager.Instance.cuesShopConfigure.CoinsTabID[i]);
				}
				break;
			case 1:
				if (CheckOwned(JsonManager.Instance.cuesShopConfigure.JewelsTabID[i]))
				{
					break;
				}
				// A jewel cue the player holds as a usable time-limited cue is also left out of
				// the Jewels tab.
				if (NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count > 0)
				{
					bool flag = false;
                    for (int j = 0; j < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; j++)
					{
						if (NewTimeLimitCue.Instance.TimeLimitCueListCanUse[j].Id == JsonManager.Instance.cuesShopConfigure.JewelsTabID[i])
						{
							flag = true;
						}
					}
					if (!flag)
					{
						RealContainsCuesID.Add(JsonManager.Instance.cuesShopConfigure.JewelsTabID[i]);
					}
				}
				else
				{
					RealContainsCuesID.Add(JsonManager.Instance.cuesShopConfigure.JewelsTabID[i]);
				}
				break;
			case 2:
				if (!CheckOwned(JsonManager.Instance.cuesShopConfigure.TreasureTabID[i]))
				{
					if (!TreasureCuesId.Contains(JsonManager.Instance.cuesShopConfigure.TreasureTabID[i]))
					{
						TreasureCuesId.Add(JsonManager.Instance.cuesShopConfigure.TreasureTabID[i]);
					}
				}
				break;
			case 3:
				if (!ownedCuesId.Contains(OwnedCues.CuesList[i].Id))
				{
					ownedCuesId.Add(OwnedCues.CuesList[i].Id);
				}
				break;
			}
		}
		if (currentPage == 3)
		{
			SetOwnedCuesShow(ownedCuesId);
		}
		else if (currentPage == 2)
		{
			SetTreasureCuesShow();
		}
		else
		{
			Sort_CoinsAndCash(RealContainsCuesID);
		}
		// Only up to six rows are ever bound; with 10 cues, rows 0 to 5 show indices 0 to 5, and
		// Update brings in the rest.
		int num2 = Mathf.Min(maxSize, RealContainsCuesID.Count);
		for (int k = 0; k < num2; k++)
		{
			// Rows are created lazily: a new component is made only when k reaches the pool size,
			// so later visits reuse the existing ones.
			if (k == ListScript.Count)
			{
				UIManager.Instance.CreateComponentUI("ShopCuesComponentUI", ListTrans, k);
				ListScript.Add(UIManager.Instance.GetComponentUI("ShopCuesComponentUI", k) as ShopCuesComponentUI);
			}
			NGUITools.SetActive(ListScript[k].gameObject, true);
			ListScript[k].CreateCueInShopCuesUI(RealContainsCuesID[k], k, k);
			ResetPosition();
			Scrollview.ResetPosition();
		}
		// Rows beyond the list length are hidden, not destroyed; with 3 cues and 6 pooled rows,
		// rows 3 to 5 go inactive.
		for (int l = RealContainsCuesID.Count; l < ListScript.Count; l++)
		{
			NGUITools.SetActive(ListScript[l].gameObject, false);
		}
	}

	/// <summary>
	/// Orders treasure cues by the player's fragment count, highest first. The list arrives already
	/// ordered by SetOwnedCuesShow, and tied counts keep that order, because each pass over the
	/// sorted counts takes every not-yet-used index with that count in ascending position.
	/// </summary>
	private void SetTreasureCuesShow()
	{
		SetOwnedCuesShow(TreasureCuesId);
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		List<int> list3 = new List<int>();
		for (int i = 0; i < RealContainsCuesID.Count; i++)
		{
			list.Add(CueFragsManager.Instance.GetFragsNumber(RealContainsCuesID[i]));
		}
		// InsertSort orders descending, so counts [2,7,4] become [7,4,2].
		InsertSort(list);
		for (int j = 0; j < list.Count; j++)
		{
			for (int k = 0; k < RealContainsCuesID.Count; k++)
			{
				if (!list2.Contains(k) && list[j] == CueFragsManager.Instance.GetFragsNumber(RealContainsCuesID[k]))
				{
					list3.Add(RealContainsCuesID[k]);
					list2.Add(k);
				}
			}
		}
		RealContainsCuesID.Clear();
		RealContainsCuesID = list3;
	}

	/// <summary>
	/// Insertion sort into descending order: an element moves left past every smaller one, so
	/// [3,5,1] becomes [5,3,1]; equal values are not swapped.
	/// </summary>
	private static void InsertSort(List<int> arr)
	{
		for (int i = 1; i < arr.Count; i++)
		{
			int num = arr[i];
			int j;
			for (j = i - 1; j >= 0 && num > arr[j]; j--)
			{
				arr[j + 1] = arr[j];
			}
			arr[j + 1] = num;
		}
	}

	/// <summary>
	/// Builds RealContainsCuesID in priority groups. On the Owned page, the half-price cue matching
	/// PopupBestOfferUI.HalfPriceCueId comes first, then usable time-limited cues. Next comes the
	/// cue currently in use, then the remaining cues by descending sum of the five stats.
	/// </summary>
	private void SetOwnedCuesShow(List<int> list)
	{
		RealContainsCuesID.Clear();
		List<int> list2 = new List<int>();
		if (currentPage == 3)
		{
			if (NewTimeLimitCue.Instance.HalfPriseCueList.Count > 0)
			{
				for (int i = 0; i < NewTimeLimitCue.Instance.HalfPriseCueList.Count; i++)
				{
					if (!RealContainsCuesID.Contains(NewTimeLimitCue.Instance.HalfPriseCueList[i].Id) && NewTimeLimitCue.Instance.HalfPriseCueList[i].Id == PopupBestOfferUI.HalfPriceCueId)
					{
						RealContainsCuesID.Add(NewTimeLimitCue.Instance.HalfPriseCueList[i].Id);
					}
				}
			}
			if (NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count > 0)
			{
				for (int j = 0; j < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; j++)
				{
					if (!RealContainsCuesID.Contains(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[j].Id))
					{
						RealContainsCuesID.Add(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[j].Id);
					}
				}
			}
		}
		else if (currentPage == 2 && NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count > 0)
		{
			// On the Treasure page, usable time-limited cues are removed from the caller's list
			// itself, which is TreasureCuesId.
			for (int k = 0; k < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; k++)
			{
				if (list.Contains(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[k].Id))
				{
					list.Remove(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[k].Id);
				}
			}
		}
		for (int l = 0; l < list.Count; l++)
		{
			if (PlayerDataManager.Instance.currRoledata.userbase.UsingCue != list[l])
			{
				continue;
			}
			if (!RealContainsCuesID.Contains(list[l]))
			{
				RealContainsCuesID.Add(list[l]);
			}
			// The cue in use appears at most once, so the scan stops at the first match.
			break;
		}
		for (int m = 0; m < list.Count; m++)
		{
			CueConfigure cueConfigure = JsonManager.Instance.findCueByID(list[m]);
			list2.Add(cueConfigure.Force + cueConfigure.Aim + cueConfigure.Spin + cueConfigure.Time + cueConfigure.Trace);
		}
		list2.Sort();
		list2.Reverse();
		// For each stat total from high to low, the first unplaced cue with that total is added;
		// two cues both totalling 40 fill two consecutive 40 slots in list order.
		for (int n = 0; n < list2.Count; n++)
		{
			for (int num = 0; num < list.Count; num++)
			{
				if (!RealContainsCuesID.Contains(list[num]))
				{
					CueConfigure cueConfigure2 = JsonManager.Instance.findCueByID(list[num]);
					if (list2[n] == cueConfigure2.Force + cueConfigure2.Aim + cueConfigure2.Time + cueConfigure2.Trace + cueConfigure2.Spin)
					{
						RealContainsCuesID.Add(list[num]);
						break;
					}
				}
			}
		}
	}

	private void Update()
	{
		// Recycling runs only after a layout, with more than six cues and a full pool of six rows.
		if (sumY > 0f && RealContainsCuesID.Count > 6 && ListScript.Count == 6)
		{
			// Scrolled more than 220 above the baseline with cues still below: the list moves down
			// one row height plus 10, the clip offset moves to match, and every row rebinds to the
			// next index. With a 100-high row, that shift is 110.
			if ((float)ListTrans.transform.localPosition.y - startY > 220f && ListScript[maxSize - 1].realIndex < RealContainsCuesID.Count - 1)
			{
				ListTrans.transform.localPosition -= new Vector3(0f, ListScript[0].BackGroundSpr.height + 10);
				Panel.clipOffset += new Vector2(0f, ListScript[0].BackGroundSpr.height + 10);
				for (int i = 0; i < maxSize; i++)
				{
					UpdateItem(i, ListScript[i].realIndex + 1);
				}
			}
			// Within 10 of the baseline, while the first row is not at index 0: the mirror step
			// moves up and rebinds every row to the previous index.
			if ((float)ListTrans.transform.localPosition.y - startY < 10f && ListScript[0].realIndex > 0)
			{
				ListTrans.transform.localPosition += new Vector3(0f, ListScript[maxSize - 1].BackGroundSpr.height + 10);
				Panel.clipOffset -= new Vector2(0f, ListScript[maxSize - 1].BackGroundSpr.height + 10);
				for (int j = 0; j < maxSize; j++)
				{
					UpdateItem(j, ListScript[j].realIndex - 1);
				}
			}
			bool flag = false;
			if (ExpendRealIndex >= 0)
			{
				for (int k = 0; k < maxSize; k++)
				{
					if (ListScript[k].realIndex == ExpendRealIndex)
					{
						ResetHeight();
						ResetPosition();
						flag = true;
						break;
					}
				}
			}
			if (!flag)
			{
				ResetHeight();
				ResetPosition();
			}
		}
	}

	public void UpdateItem(int index, int realIndex)
	{
		// The sign is dropped from the index before it is used, so -1 binds the same cue as 1.
		realIndex = Mathf.Abs(realIndex);
		ListScript[index].CreateCueInShopCuesUI(RealContainsCuesID[realIndex], index, realIndex);
	}

	/// <summary>
	/// Stacks rows top-down from y 0 with a 5-unit gap; six rows 100 high land at 0, -105 down to
	/// -525, and sumY becomes 630.
	/// </summary>
	public void ResetPosition()
	{
		int num = 0;
		int count = ListScript.Count;
		for (int i = 0; i < count; i++)
		{
			ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x, num);
			num -= ListScript[i].BackGroundSpr.height + 5;
		}
		sumY = -num;
	}

	public void ResetHeight()
	{
		int count = ListScript.Count;
		for (int i = 0; i < count; i++)
		{
		}
	}

	public void ChangePage(int pageID, bool force = false)
	{
		// Reselecting the current tab does nothing unless force is set, which rebuilds the rows.
		if (pageID != currentPage || force)
		{
			currentPage = pageID;
			if (OwnedCues.CuesList == null || OwnedCues.CuesList.Count == 0)
			{
				OwnedCues.Load(PlayerDataManager.Instance.currRoledata.serverID, delegate
				{
					CreateComponents();
				}, null);
			}
			else
			{
				CreateComponents();
			}
		}
	}

	private void SetTabToDefualtSprite()
	{
		Coins.spriteName = "Btn2";
		CoinsBtnSpr.normalSprite = "Btn2";
		Jewels.spriteName = "Btn2";
		JewelsBtnSpr.normalSprite = "Btn2";
		Treasure.spriteName = "Btn2";
		TreasureBtnSpr.normalSprite = "Btn2";
		Owned.spriteName = "Btn2";
		OwnedBtnSpr.normalSprite = "Btn2";
		// The auto-repair toggle is hidden for every tab, and only the Owned handler shows it
		// again.
		NGUITools.SetActive(AutoRepair, false);
	}

	public void OnPressCoinsHandler()
	{
		SetTabToDefualtSprite();
		Coins.spriteName = "Btn1";
		CoinsBtnSpr.normalSprite = "Btn1";
		// Lapsed time-limited cues are expired before the page is built, so they drop out of this
		// tab's list.
		RefreshComponentUI();
		ChangePage(0);
	}

	public void OnPressJewlesHandler()
	{
		SetTabToDefualtSprite();
		Jewels.spriteName = "Btn1";
		JewelsBtnSpr.normalSprite = "Btn1";
		RefreshComponentUI();
		ChangePage(1);
	}

	public void OnPressTreasureHandler()
	{
		SetTabToDefualtSprite();
		Treasure.spriteName = "Btn1";
		TreasureBtnSpr.normalSprite = "Btn1";
		RefreshComponentUI();
		ChangePage(2);
	}

	public void OnPressOwnedButtonHandler()
	{
		SetTabToDefualtSprite();
		NGUITools.SetActive(AutoRepair, true);
		Owned.spriteName = "Btn1";
		OwnedBtnSpr.normalSprite = "Btn1";
		RefreshComponentUI();
		ChangePage(3);
	}

	private void OnDestroy()
	{
		base.OnDestroy();
		// Destroys pooled rows by the same indices CreateComponents used to register them.
		int count = ListScript.Count;
		for (int i = 0; i < count; i++)
		{
			UIManager.Instance.DestroyComponentUI("ShopCuesComponentUI", i);
		}
	}

	public void Refresh(long coins, int cash)
	{
		coinsLabel.text = MathHelper.Instance.Get888Comma888FormatString(coins);
		cashLabel.text = MathHelper.Instance.Get888Comma888FormatString(cash);
	}

	public void RefreshCuesChange(int id)
	{
		// Usage state is shown only on the Owned tab. The row for id gets a disabled gray button
		// with language entry 244, and every other row gets an enabled blue button with entry 243.
		if (ListScript.Count <= 0 || currentPage != 3)
		{
			return;
		}
		for (int i = 0; i < ListScript.Count; i++)
		{
			if (ListScript[i].cueid == id)
			{
				ListScript[i].UseLabel.text = JsonManager.Instance.languageConfigure[244];
				ListScript[i].UseTrans.isEnabled = false;
				ListScript[i].UseIcon.spriteName = "GrayBtn";
			}
			else
			{
				ListScript[i].UseLabel.text = JsonManager.Instance.languageConfigure[243];
				ListScript[i].UseTrans.isEnabled = true;
				ListScript[i].UseIcon.spriteName = "BlueBtn";
			}
		}
	}

	public void RefreshCuesCharge(int CueId)
	{
		// Marks the first row showing CueId as fully durable and hides its repair button.
		if (ListScript.Count > 0)
		{
			for (int i = 0; i < ListScript.Count; i++)
			{
				if (ListScript[i].cueid == CueId)
				{
					ListScript[i].DurabilityIcon.fillAmount = 1f;
					ListScript[i].RepairBtn.gameObject.SetActive(false);
					break;
				}
			}
		}
	}

	public void OnpressCoinsHandler()
	{
		UIManager.Instance.CreateUI("ShopUI");
		(UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
	}

	public void OnPressCashHandler()
	{
		UIManager.Instance.CreateUI("ShopUI");
		(UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
	}

	public void OnPressAutoRepairHandler()
	{
		// An unset key reads as 0, so the first press stores 1 and shows the Off sprite.
		if (PlayerPrefs.GetInt("AutoRepair") == 0)
		{
			PlayerPrefs.SetInt("AutoRepair", 1);
			AutoRepair_On.gameObject.SetActive(false);
			AutoRepair_Off.gameObject.SetActive(true);
		}
		else
		{
			PlayerPrefs.SetInt("AutoRepair", 0);
			AutoRepair_On.gameObject.SetActive(true);
			AutoRepair_Off.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Orders coin or jewel cues by price, lowest first. For each sorted price, every not-yet-used
	/// index with that price is taken, so equal prices keep their filter order. On the Jewels page,
	/// the matching half-price cue is placed first.
	/// </summary>
	private void Sort_CoinsAndCash(List<int> cueData)
	{
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		List<int> list3 = new List<int>();
		for (int i = 0; i < cueData.Count; i++)
		{
			CueConfigure cueConfigure = JsonManager.Instance.findCueByID(cueData[i]);
			if (currentPage == 0)
			{
				list.Add((int)cueConfigure.CostCoins);
			}
			else if (currentPage == 1)
			{
				list.Add(cueConfigure.CostCash);
			}
		}
		InsertSort(list);
		// After this call the price list is ascending, and the matching below builds the cue order
		// from it.
		list.Sort();
		for (int j = 0; j < list.Count; j++)
		{
			for (int k = 0; k < RealContainsCuesID.Count; k++)
			{
				if (list2.Contains(k))
				{
					continue;
				}
				if (currentPage == 0)
				{
					if (list[j] == JsonManager.Instance.findCueByID(RealContainsCuesID[k]).CostCoins)
					{
						list3.Add(RealContainsCuesID[k]);
						list2.Add(k);
					}
				}
				else if (currentPage == 1 && list[j] == JsonManager.Instance.findCueByID(RealContainsCuesID[k]).CostCash)
				{
					list3.Add(RealContainsCuesID[k]);
					list2.Add(k);
				}
			}
		}
		RealContainsCuesID.Clear();
		if (currentPage == 1)
		{
			if (NewTimeLimitCue.Instance.HalfPriseCueList.Count > 0)
			{
				for (int l = 0; l < NewTimeLimitCue.Instance.HalfPriseCueList.Count; l++)
				{
					if (!RealContainsCuesID.Contains(NewTimeLimitCue.Instance.HalfPriseCueList[l].Id) && NewTimeLimitCue.Instance.HalfPriseCueList[l].Id == PopupBestOfferUI.HalfPriceCueId)
					{
						RealContainsCuesID.Add(NewTimeLimitCue.Instance.HalfPriseCueList[l].Id);
					}
				}
			}
			for (int m = 0; m < list3.Count; m++)
			{
				if (!RealContainsCuesID.Contains(list3[m]))
				{
					RealContainsCuesID.Add(list3[m]);
				}
			}
		}
		else
		{
			// The list is replaced by list3, not copied into; on the Jewels page the instance
			// refilled above is kept.
			RealContainsCuesID = list3;
		}
	}

	private void RefreshComponentUI()
	{
		// Only the first usable time-limited cue whose countdown text is empty is expired per
		// call, because of the break below.
		for (int i = 0; i < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; i++)
		{
			if (MathHelper.Instance.Countdown(NewTimeLimitCue.Instance.CueLifeTimeCountDown(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i])) == string.Empty)
			{
				NewTimeLimitCue.Instance.WhenCueLiftTimeIsOver(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i]);
				PopupBestOfferUI.HalfPricCue();
				if (UIManager.Instance.ContainsUI("MainRightTopUI"))
				{
					(UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).RefreshUI();
				}
				break;
			}
		}
		NewTimeLimitCue.Instance.WhenBuyLimitCueTimeIsOver();
	}
}
