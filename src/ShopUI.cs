/*
 * Runs a shop screen with gold, diamond, box and gift tabs. Each tab handler first calls
 * SetBtnIconAndBtnLableColor to hide every section and reset all tab sprites, then shows and
 * highlights its own section and refreshes its item components by list position. The gift tab
 * waits in a coroutine for PopUpActivityUI.IsLoad, shifts the clipped gift panel and builds the
 * gift cards. A level gift card may take slot 0 and shift every config index by one. RefreshGift,
 * RefreshGiftBtnState and RefreshUI all depend on that same card list.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ShopUI : PopUpMenuBaseUI
{
	public UILabel CashLabel;
	public UILabel CoinsLabel;

	public UISprite GiftSpr;
	public UILabel GiftLabel;

	public UIScrollView GoldTrans;
	public UISprite GoldSpr;
	public UIButton GoldBtnSpr;
	public UILabel GoldLabel;

	public UIScrollView DiamondTrans;
	public UIButton DiamondBtnSpr;
	public UISprite DiamondSpr;
	public UILabel DiamondLabel;

	public UIButton BoxBtnSpr;
	public UISprite BoxSpr;
	public UILabel BoxLabel;

	public UIButton GiftBtnSpr;
	public GameObject GiftObj;
	public UIPanel GIftPanel;

	public GameObject DiamondAndGoldObj;
	public GameObject GoldObj;
	public GameObject BoxObj;

	public Transform GiftTrans;
	public UIScrollView GiftScrollView;

	public Transform  DiamondAndGoldTrans;
	public UIScrollView DiamondAndGoldScrollView;
	public List<DiamondComponentUI> DiamondScript;
	public List<GoldComponentUI> GoldComponentUIScript;
	public List<TreasureComponentUI> TreasureComponentUIScript;

	public GameObject VipObj;
	public UISprite VipIcon;
	public UILabel VipLabel;

	private List<ActivityGiftComponentUI> ActivityGiftScript;

	public Transform ChestNumber1;
	public Transform ChestNumber2;

	public UIGrid GoldGrid;

	public static bool IsBuying = false;
	public Animator CoinsAddAni;
	public Animator CashAddAni;
	/// <summary>
	/// Compared with each gift card's productId in RefreshGiftBtnState, then cleared.
	/// </summary>
	public static string ProductId;

	public GameObject GiftList;
	public GameObject Loading;
	public UISprite Bg;
	/// <summary>
	/// Only its length, 6, is read: level gifts are offered only when the level gift list has at
	/// least that many entries.
	/// </summary>
	int[] level = new int[]
	{
		5,
		10,
		20,
		30,
		50,
		60
	};

	public UIPanel CoinsPanel;
	public UIPanel CashPanel;

	private bool FirstClick = true;

	/// <summary>
	/// Gift configs are fetched here so they exist before any gift card is built.
	/// </summary>
	void Awake ()
	{
		UIName = "ShopUI";
		StartX = 0;

		ActivityGiftScript = new List<ActivityGiftComponentUI>();
		giftConfigure = JsonManager.Instance.activityGiftConfigure;

		Refresh (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
	}

	/// <summary>
	/// The loading indicator stays on and the gift list stays hidden until gift cards are built.
	/// </summary>
	public override void Show ()
	{
		NGUITools.SetActive (Loading, true);
		NGUITools.SetActive (GiftList, false);
		base.Show ();
	}

	public void OnPressGoldHandler ()
	{
		// If the coins panel shares the shop panel's depth, it is raised by one so it draws on
		// top.
		if (GetComponent<UIPanel> ().depth == CoinsPanel.depth) {
			CoinsPanel.depth = GetComponent<UIPanel> ().depth + 1;
		}
		SetBtnIconAndBtnLableColor ();
		NGUITools.SetActive (VipObj, true);
		NGUITools.SetActive (GoldObj, true);
		VipIcon.spriteName = MathHelper.Instance.GetVipLevel (PlayerDataManager.Instance.currRoledata.userbase.Vip).ToString ();
		// The VIP level indexes vipConfigure from 1, so level N reads entry N-1, and GetVipLevel
		// must return at least 1 here.
		VipLabel.text = "x" + JsonManager.Instance.vipConfigure [ MathHelper.Instance.GetVipLevel (PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1].GoldCoinsPurchase.ToString ();

		GoldSpr.spriteName = "Btn4";
		GoldBtnSpr.normalSprite = "Btn4";
		GoldTrans.ResetPosition ();
		RefreshBuyGoldUI ();

	}

	public void OnPressDiamondHandler ()
	{
		if (GetComponent<UIPanel> ().depth == CashPanel.depth) {
			CashPanel.depth = GetComponent<UIPanel> ().depth + 1;
		}
		SetBtnIconAndBtnLableColor ();
		NGUITools.SetActive (VipObj, true);
		NGUITools.SetActive (DiamondAndGoldObj, true);
		VipIcon.spriteName = MathHelper.Instance.GetVipLevel (PlayerDataManager.Instance.currRoledata.userbase.Vip).ToString ();
		VipLabel.text = "x" + JsonManager.Instance.vipConfigure [ MathHelper.Instance.GetVipLevel (PlayerDataManager.Instance.currRoledata.userbase.Vip) - 1].JewelsPurchase.ToString ();
		DiamondSpr.spriteName = "Btn4";
		DiamondBtnSpr.normalSprite = "Btn4";
		DiamondTrans.ResetPosition ();
		RefreshBuyDiamondUI ();
	}

	public void OnPressBoxHanlder ()
	{
		SetBtnIconAndBtnLableColor ();
		NGUITools.SetActive (BoxObj, true);
		BoxSpr.spriteName = "Btn6";
		BoxBtnSpr.normalSprite = "Btn6";
		RefreshBuyBoxUI ();
	}

	public void OnPressGiftHanlder ()
	{
		if (GetComponent<UIPanel> ().depth == GIftPanel.depth) {
			GIftPanel.depth = GetComponent<UIPanel> ().depth + 1;
		}
		SetBtnIconAndBtnLableColor ();
		NGUITools.SetActive (GiftObj, true);
		GiftSpr.spriteName = "Btn6";
		GiftBtnSpr.normalSprite = "Btn6";
		// Cards need activity data first, so building waits in a coroutine.
		StartCoroutine (WaitDataLoading ());
	}

	/// <summary>
	/// Each tab handler calls this first, then shows its own section and re-highlights its button.
	/// </summary>
	public void SetBtnIconAndBtnLableColor ()
	{
		NGUITools.SetActive (VipObj, false);
		NGUITools.SetActive (DiamondAndGoldObj, false);
		NGUITools.SetActive (BoxObj, false);
		NGUITools.SetActive (GoldObj, false);
		NGUITools.SetActive (GiftObj, false);
		GiftSpr.spriteName = "Btn5";
		BoxSpr.spriteName = "Btn5";
		DiamondSpr.spriteName = "Btn3";
		GoldSpr.spriteName = "Btn3";
		GoldBtnSpr.normalSprite = "Btn3";
		DiamondBtnSpr.normalSprite = "Btn3";
		BoxBtnSpr.normalSprite = "Btn5";
		GiftBtnSpr.normalSprite = "Btn5";
	}
	
	/// <summary>
	/// Each component receives its list position as its config index.
	/// </summary>
	public void RefreshBuyDiamondUI ()
	{
		if (DiamondScript.Count > 0) {
			for (int i = 0; i < DiamondScript.Count; i++) {
				DiamondScript [i].InitData (i);
			}
		}
	}

	public void RefreshBuyGoldUI ()
	{
		if (GoldComponentUIScript.Count > 0) {
			for (int i = 0; i < GoldComponentUIScript.Count; i++) {
				GoldComponentUIScript [i].Init (i);
			}
		}
	}

	public void RefreshBuyBoxUI ()
	{
		if (TreasureComponentUIScript.Count > 0) {
			for (int i = 0; i < TreasureComponentUIScript.Count; i++) {
				TreasureComponentUIScript [i].Init (i);
			}
		}
	}

	/// <summary>
	/// X position of the first gift card; ResetPosition lays out the cards from here.
	/// </summary>
	private int StartX;
	/// <summary>
	/// The first activity in ActivitiesList order whose map entry has type 1, cast to LTGift.
	/// WaitDataLoading clears it before each rebuild.
	/// </summary>
	private LTGift gift;
	private List<ActivityGiftConfigure> giftConfigure;

	/// <summary>
	/// The card count is the number of configs, plus one when a level gift is offered. If no gift
	/// source is found or it has no assets, no cards are made, but loading still ends.
	/// </summary>
	public void CreateActivityGiftComponentUI ()
	{
		ActivityGiftScript.Clear ();
		int num = 0;
		if (CheckLevelGiftToShow ()) {
			num = giftConfigure.Count + 1;
		} else {
			num = giftConfigure.Count;
		}
		for (int i = 0; i < ActivityManager.Instance.ActivitiesList.list.Count; i++) {
			if (ActivityManager.Instance.map.ContainsKey (ActivityManager.Instance.ActivitiesList.list [i]) && ActivityManager.Instance.map [ActivityManager.Instance.ActivitiesList.list [i]].type == 1) {
				gift = ActivityManager.Instance.map [ActivityManager.Instance.ActivitiesList.list [i]] as LTGift;
				break;
			}
		}
		
		if (gift != null && gift.Assets.Count > 0) {
			for (int everyGift = 0; everyGift < num; everyGift++) {
				
				// With a level gift, slot 0 gets the level gift card and card k uses config k-1
				// and title entry 771+k. For example, with 3 configs there are 4 cards, and card 2
				// uses config 1 and title 773. Without a level gift, card k uses config k and
				// title 772+k.
				if (CheckLevelGiftToShow () && everyGift == 0) {
					UIManager.Instance.CreateComponentUI ("ShopLevelGiftComponentUI", GiftTrans, everyGift);
					ActivityGiftComponentUI script = UIManager.Instance.GetComponentUI ("ShopLevelGiftComponentUI", everyGift).GetComponent<ActivityGiftComponentUI> ();
					ActivityGiftScript.Add (script);
				} else {
					UIManager.Instance.CreateComponentUI ("ShopGiftComponentUI", GiftTrans, everyGift); 
					ActivityGiftScript.Add (UIManager.Instance.GetComponentUI ("ShopGiftComponentUI", everyGift) as ActivityGiftComponentUI);
					if (CheckLevelGiftToShow () && everyGift != 0) {
						ActivityGiftScript [everyGift].Init (giftConfigure [everyGift - 1].ProdctId, giftConfigure [everyGift - 1].Asset, everyGift - 1, 0, gift.Icons [everyGift - 1]);
						ActivityGiftScript [everyGift].Title.text = JsonManager.Instance.languageConfigure [everyGift - 1 + 772];
					} else {
						ActivityGiftScript [everyGift].Init (giftConfigure [everyGift].ProdctId, giftConfigure [everyGift].Asset, everyGift, everyGift, gift.Icons [everyGift]);
						ActivityGiftScript [everyGift].Title.text = JsonManager.Instance.languageConfigure [everyGift + 772];
					}
				} 

				// Re-laying out after each card places every card after the combined widths of the
				// cards before it.
				ResetPosition ();
				GiftScrollView.ResetPosition ();
			}
		}
		NGUITools.SetActive (Loading, false);
		NGUITools.SetActive (GiftList, true);
	}

	/// <summary>
	/// Places the cards left to right starting at StartX and keeps each card's y. Each card is
	/// shifted by the sum of the earlier Bgwidth values, so widths 200 and 250 put three cards at x
	/// 0, 200 and 450.
	/// </summary>
	public void ResetPosition ()
	{
		int startX = StartX;
		for (int i = 0, imax = ActivityGiftScript.Count; i < imax; ++i) {
			ActivityGiftScript [i].transform.localPosition = new Vector3 (startX, ActivityGiftScript [i].transform.localPosition.y);
			startX += ActivityGiftScript [i].Bgwidth;
		}
	}

	/// <summary>
	/// Returns true only when the level gift list has at least six entries, the gift type is
	/// non-negative and that type's bit in LevelGiftMask is clear. For example, type 2 tests the
	/// bit with value 4. A negative type or a short or null list gives false.
	/// </summary>
	bool CheckLevelGiftToShow ()
	{
		bool flag = false;
		int type = PopUpLevelGiftUI.GetGiftType ();
		if (DataManager.Instance.LevelGiftConfigure.List != null && DataManager.Instance.LevelGiftConfigure.List.Count >= level.Length) {
			if (type >= 0) {
				if ((PlayerDataManager.Instance.currRoledata.userbase.LevelGiftMask & (1 << type)) == 0) {
					flag = true;
				} else {
					flag = false;
				}
			}
		}
		return flag;
	}
	
	/// <summary>
	/// Polls each frame until PopUpActivityUI.IsLoad is set, then moves the gift panel and its clip
	/// offset by opposite amounts. The amounts are 142 with a level gift and 264 without; when
	/// screenRationToNormal exceeds 1 they become 226 or 310 multiplied by that ratio.
	/// </summary>
	IEnumerator WaitDataLoading ()
	{
		// Clearing gift sends the code below into the rebuild branch.
		gift = null;

		NGUITools.SetActive (Loading, true);
		NGUITools.SetActive (GiftList, false);

		while (!PopUpActivityUI.IsLoad) {
			yield return null;
		}

		if (gift == null) {
			if (CheckLevelGiftToShow ()) {
				if (UIManager.screenRationToNormal > 1f) {
					GIftPanel.transform.localPosition = new Vector3 (-226f * UIManager.screenRationToNormal, GIftPanel.transform.localPosition.y, 0);
					GIftPanel.clipOffset = new Vector2 (226f * UIManager.screenRationToNormal, 0);
				} else {
					GIftPanel.transform.localPosition = new Vector3 (-142, GIftPanel.transform.localPosition.y, 0);
					GIftPanel.clipOffset = new Vector2 (142f, 0);
				}
			} else {
				if (UIManager.screenRationToNormal > 1f) {
					GIftPanel.transform.localPosition = new Vector3 (-310 * UIManager.screenRationToNormal, GIftPanel.transform.localPosition.y, 0);
					GIftPanel.clipOffset = new Vector2 (310f * UIManager.screenRationToNormal, 0);
				} else {
					GIftPanel.transform.localPosition = new Vector3 (-264, GIftPanel.transform.localPosition.y, 0);
					GIftPanel.clipOffset = new Vector2 (264f, 0);
				}
			}
			CreateActivityGiftComponentUI ();
		} else {
			NGUITools.SetActive (Loading, false);
			NGUITools.SetActive (GiftList, true);
		}
	}

	public void OnPressChestNumber1ButtonHandler ()
	{
		// Opens an item tip anchored at ChestNumber1 that opens upward.
		UIManager.Instance.CreateUI ("ItemTipsUI", ChestNumber1, true); 
		(UIManager.Instance.GetUI ("ItemTipsUI") as ItemTipsUI).Init (627, ItemTipsMode.UP);
	}

	public void OnPressChestNumber2ButtonHandler ()
	{
		// Same as above, but anchored at ChestNumber2.
		UIManager.Instance.CreateUI ("ItemTipsUI", ChestNumber2, true); 
		(UIManager.Instance.GetUI ("ItemTipsUI") as ItemTipsUI).Init (627, ItemTipsMode.UP);
	}

	/// <summary>
	/// Each frame, turns off the ranking list's effect object if it is active, and pins the shop's
	/// z to -100 while BattleEndUI exists.
	/// </summary>
	void Update ()
	{ 
		if (UIManager.Instance.ContainsUI ("PopUpRankingListUI") && NGUITools.GetActive ((UIManager.Instance.GetUI ("PopUpRankingListUI") as PopUpRankingListUI).effet)) {
			NGUITools.SetActive ((UIManager.Instance.GetUI ("PopUpRankingListUI") as PopUpRankingListUI).effet, false);
		}
		if (UIManager.Instance.ContainsUI ("BattleEndUI")) {
			gameObject.transform.localPosition = new Vector3 (gameObject.transform.localPosition.x, gameObject.transform.localPosition.y, -100);
		}
	}
	
	public void Refresh (long coins, int cash)
	{
		CoinsLabel.text = MathHelper.Instance.Get888Comma888FormatString (coins);
		CashLabel.text = MathHelper.Instance.Get888Comma888FormatString (cash);
	}

	/// <summary>
	/// Turns off buying on each card whose reward is already claimed for this mark; the card's
	/// config index (card index less one when the level gift card is in slot 0) is the reward index.
	/// </summary>
	public void RefreshGift (int mark)
	{
		// Offset is 1 exactly when there are more cards than configs, meaning a level gift card in
		// slot 0 is skipped.
		int offset = ActivityGiftScript.Count > giftConfigure.Count ? 1 : 0;
		for (int i = offset; i < ActivityGiftScript.Count; i++) {
			if (ActivityManager.Instance.IsGotReward (i - offset, mark)) {
				ActivityGiftScript [i].BuyBtn.enabled = false;
				ActivityGiftScript [i].BuyScaleBtn.enabled = false;
				ActivityGiftScript [i].MaskSpr.SetActive (false);
			}
		}
	}

	/// <summary>
	/// Removes gift components by the ShopGiftComponentUI name for each card index, then removes
	/// the shop itself from the UI manager.
	/// </summary>
	void OnDestroy ()
	{
		base.OnDestroy ();
		for (int i = 0, imax = ActivityGiftScript.Count; i < imax; ++i) {
			UIManager.Instance.DestroyComponentUI ("ShopGiftComponentUI", i);
		}

		UIManager.Instance.DestroyUI ("ShopUI");
	}

	/// <summary>
	/// ProductId is cleared at the first match, so any later card is compared against the empty
	/// string.
	/// </summary>
	public void RefreshGiftBtnState ()
	{
		for (int i = 0; i < ActivityGiftScript.Count; i++) {
			if (ActivityGiftScript [i].productId == ProductId) {
				ActivityGiftScript [i].BuyBtn.isEnabled = true;
				ProductId = string.Empty;
			}
		}
	}

	/// <summary>
	/// Refreshes the gold and diamond items and every gift card. When there are exactly four cards,
	/// card 0 also gets ShopLevelGiftComponentUI.Refresh before its usual RefreshUI.
	/// </summary>
	public void RefreshUI ()
	{
		for (int i = 0; i < GoldComponentUIScript.Count; i++) {
			GoldComponentUIScript [i].Refresh ();
		}
		for (int i = 0; i < DiamondScript.Count; i++) {
			DiamondScript [i].Refresh ();
		}
		for (int i = 0; i < ActivityGiftScript.Count; i++) {
			if (ActivityGiftScript.Count == 4 && i == 0) {
				ShopLevelGiftComponentUI script = ActivityGiftScript [i].GetComponent<ShopLevelGiftComponentUI> ();
				script.Refresh ();
			}
			ActivityGiftScript [i].RefreshUI ();
		}
	}
}
