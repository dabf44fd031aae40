/*
 * A pop-up list of the player's cues that reuses a fixed pool of at most six row components. Show
 * copies NewTimeLimitCue's cue list, SetOwnedCuesShow builds the display order into
 * RealContainsCuesID, and CreateComponents fills the rows. When there are more than six cues,
 * Update recycles the rows while scrolling: it shifts the list by one row and moves every row's
 * real index up or down by one. RefreshCuesChange and RefreshCuesCharge update the rows after a
 * cue is equipped or repaired.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class GameSceneToCuesUI : PopUpMenuBaseUI
{
	public Transform ListTrans;

	public UIScrollView Scrollview;

	public List<ShopCuesComponentUI> ListScript;

	public UIPanel Panel;

	private List<int> RealContainsCuesID;

	/// <summary>
	/// Size of the row pool. Update also checks the literal 6, so the two must match.
	/// </summary>
	private int maxSize = 6;

	/// <summary>
	/// Not cleared in Show, so ids gathered by earlier openings stay and only new ids are appended.
	/// </summary>
	private List<int> ownedCuesId = new List<int>();

	public PlayerCuesAssets OwnedCues;

	/// <summary>
	/// Resting y of ListTrans, which the scroll thresholds in Update are measured from.
	/// </summary>
	private float startY = 244f;

	[NonSerialized]
	public int ExpendRealIndex = -1;

	/// <summary>
	/// Total stacked height from ResetPosition. It stays -1 until the rows are laid out, which
	/// keeps Update idle.
	/// </summary>
	private float sumY = -1f;

	public override void Show()
	{
		UIName = "GameSceneToCuesUI";
		ListScript = new List<ShopCuesComponentUI>();
		RealContainsCuesID = new List<int>();
		OwnedCues = new PlayerCuesAssets();
		if (OwnedCues.CuesList == null)
		{
			OwnedCues.CuesList = new List<CueAsset>();
		}
		else
		{
			OwnedCues.CuesList.Clear();
		}
		for (int i = 0; i < NewTimeLimitCue.Instance.MyCueList.Count; i++)
		{
			OwnedCues.CuesList.Add(NewTimeLimitCue.Instance.MyCueList[i]);
		}
		CreateComponents();
		base.Show();
	}

	private void CreateComponents()
	{
		if (OwnedCues.CuesList.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < OwnedCues.CuesList.Count; i++)
		{
			// Duplicate cue ids in the copied list are collapsed to one entry.
			if (!ownedCuesId.Contains(OwnedCues.CuesList[i].Id))
			{
				ownedCuesId.Add(OwnedCues.CuesList[i].Id);
			}
		}
		SetOwnedCuesShow(ownedCuesId);
		int num = Mathf.Min(RealContainsCuesID.Count, maxSize);
		for (int j = 0; j < num; j++)
		{
			// Rows are created only when the pool has none at index j yet. Because Show starts
			// with an empty pool, each of the first min(count, 6) rows is created here.
			if (j == ListScript.Count)
			{
				UIManager.Instance.CreateComponentUI("ShopCuesComponentUI", ListTrans, j);
				ListScript.Add(UIManager.Instance.GetComponentUI("ShopCuesComponentUI", j) as ShopCuesComponentUI);
			}
			NGUITools.SetActive(ListScript[j].gameObject, true);
			ListScript[j].CreateCueInShopCuesUI(RealContainsCuesID[j], j, j);
			ResetPosition();
			Scrollview.ResetPosition();
		}
		// Pool rows beyond the number of cues are hidden.
		for (int k = RealContainsCuesID.Count; k < ListScript.Count; k++)
		{
			NGUITools.SetActive(ListScript[k].gameObject, false);
		}
	}

	private void Update()
	{
		// Recycling runs only after layout, with more than six cues and a full pool of six rows.
		if (!(sumY > 0f) || RealContainsCuesID.Count <= 6 || ListScript.Count != 6)
		{
			return;
		}
		// Scrolled more than 220 past the start, with cues still below the last row: the list
		// moves back by one row height plus 10 and the clip offset follows, so the view stays in
		// place. Each row then shows the next cue, so rows showing 0..5 now show 1..6.
		if (ListTrans.transform.localPosition.y - startY > 220f && ListScript[maxSize - 1].realIndex < RealContainsCuesID.Count - 1)
		{
			ListTrans.transform.localPosition -= new Vector3(0f, ListScript[0].BackGroundSpr.height + 10, 0f);
			Panel.clipOffset += new Vector2(0f, ListScript[0].BackGroundSpr.height + 10);
			for (int i = 0; i < maxSize; i++)
			{
				UpdateItem(i, ListScript[i].realIndex + 1);
			}
		}
		// The reverse case: within 10 of the start and not yet at the first cue, every row steps
		// back by one cue.
		if (ListTrans.transform.localPosition.y - startY < 10f && ListScript[0].realIndex > 0)
		{
			ListTrans.transform.localPosition += new Vector3(0f, ListScript[maxSize - 1].BackGroundSpr.height + 10, 0f);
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

	public void UpdateItem(int index, int realIndex)
	{
		// A negative index is made positive before it is used to look up the cue id.
		realIndex = Mathf.Abs(realIndex);
		ListScript[index].CreateCueInShopCuesUI(RealContainsCuesID[realIndex], index, realIndex);
	}

	public void ResetPosition()
	{
		int num = 0;
		int count = ListScript.Count;
		// Stacks rows downward with a 5-unit gap, keeping each row's x. With three rows 100 high,
		// they sit at 0, -105 and -210, and sumY is 315.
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

	private void OnDestroy()
	{
		base.OnDestroy();
		int count = ListScript.Count;
		for (int i = 0; i < count; i++)
		{
			UIManager.Instance.DestroyComponentUI("ShopCuesComponentUI", i);
		}
	}

	public void RefreshCuesChange(int id)
	{
		// Exactly one row, the one matching the equipped id, gets the language entry at index 244,
		// a gray button and a disabled use button. All other rows are enabled with entry 243.
		if (ListScript.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < ListScript.Count; i++)
		{
			if (ListScript[i].cueid == id)
			{
				ListScript[i].UseLabel.text = JsonManager.Instance.languageConfigure[244];
				ListScript[i].UseIcon.spriteName = "GrayBtn";
				ListScript[i].UseTrans.isEnabled = false;
			}
			else
			{
				ListScript[i].UseLabel.text = JsonManager.Instance.languageConfigure[243];
				ListScript[i].UseIcon.spriteName = "BlueBtn";
				ListScript[i].UseTrans.isEnabled = true;
			}
		}
		// The table cue's texture and effect change only on the player's own turn; the texture is
		// loaded from Resources by cue id.
		if (DataManager.Instance.IsMyTurn)
		{
			NewGameManager.Instance.m_kTableController.CueController.CueTex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + id);
			NewGameManager.Instance.m_kTableController.CueController.SetCuesEffectShow(id);
		}
	}

	public void RefreshCuesCharge(int CueId)
	{
		if (ListScript.Count <= 0)
		{
			return;
		}
		for (int i = 0; i < ListScript.Count; i++)
		{
			// Only the first row with a matching id is marked fully repaired.
			if (ListScript[i].cueid == CueId)
			{
				ListScript[i].DurabilityIcon.fillAmount = 1f;
				ListScript[i].RepairBtn.gameObject.SetActive(false);
				break;
			}
		}
	}

	private void SetOwnedCuesShow(List<int> list)
	{
		// Order: usable time-limited cues first, then the cue in use if it is owned, then the rest
		// by descending stat sum. Each cue is added at most once.
		RealContainsCuesID.Clear();
		List<int> list2 = new List<int>();
		if (NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count > 0)
		{
			for (int i = 0; i < NewTimeLimitCue.Instance.TimeLimitCueListCanUse.Count; i++)
			{
				if (!RealContainsCuesID.Contains(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i].Id))
				{
					RealContainsCuesID.Add(NewTimeLimitCue.Instance.TimeLimitCueListCanUse[i].Id);
				}
			}
		}
		for (int j = 0; j < list.Count; j++)
		{
			if (PlayerDataManager.Instance.currRoledata.userbase.UsingCue == list[j])
			{
				if (!RealContainsCuesID.Contains(list[j]))
				{
					RealContainsCuesID.Add(list[j]);
				}
				break;
			}
		}
		// Each owned cue's score is the sum of its five stats, looked up by id.
		for (int k = 0; k < list.Count; k++)
		{
			CueConfigure cueConfigure = JsonManager.Instance.findCueByID(list[k]);
			list2.Add(cueConfigure.Force + cueConfigure.Aim + cueConfigure.Spin + cueConfigure.Time + cueConfigure.Trace);
		}
		list2.Sort();
		list2.Reverse();
		// For each score, from highest down, the first owned cue not yet added with that score is
		// appended. Sums [30,25,30] sort to [30,30,25] and add cues 0, 2 and 1. A score that
		// belongs to a cue already added picks another cue with the same sum, or none.
		for (int l = 0; l < list2.Count; l++)
		{
			for (int m = 0; m < list.Count; m++)
			{
				if (!RealContainsCuesID.Contains(list[m]))
				{
					CueConfigure cueConfigure2 = JsonManager.Instance.findCueByID(list[m]);
					if (list2[l] == cueConfigure2.Force + cueConfigure2.Aim + cueConfigure2.Time + cueConfigure2.Trace + cueConfigure2.Spin)
					{
						RealContainsCuesID.Add(list[m]);
						break;
					}
				}
			}
		}
	}

	public void OnpressClose()
	{
		NewGameManager.Instance.m_kTableController.CueController.IsShotButton = false;
	}
}
