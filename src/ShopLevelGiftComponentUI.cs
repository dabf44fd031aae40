/*
 * Fills one level-gift shop card from the gift tier given by PopUpLevelGiftUI.GetGiftType. The
 * prices, time limit, product id and level come from arrays in this class, and the cue and asset
 * amounts come from LevelGiftConfigure. OnPressBuyHandler requests the purchase and queues the
 * coin and cash animations, and Refresh switches the card to a received state.
 */
using UnityEngine;
using System.Collections.Generic;

public class ShopLevelGiftComponentUI : BaseUI {

	public UILabel OriginalPriceLabel;
	public UILabel CurrentPriceLabel;
	public UISprite RedLineSpr;
	public UILabel CueNameLabel;
	public UILabel[] AssetsValueLabel;//金币、钻石、道具
	public Transform[] AssetsTrans;//金币、钻石、道具
	public UILabel TimeLimitDescriptionLabel;
	public UISprite LevelValueSpr;
	public UISprite PriceOffSpr;
	public GameObject ReceivedObj;
	public UIButton BuyButton;

	/// <summary>
	/// Parallel tables indexed by giftType, with six tiers (0 to 5); entry i of each array belongs
	/// to the same gift, such as level_gift_5 at $0.99.
	/// </summary>
	private float[] originalPrice = {2.99f,17.99f,39.99f,49.99f,119.99f,199.99f};
	private float[] currentPrice = {0.99f,4.99f,9.99f,9.99f,19.99f,19.99f};
	private int[] limitTime = {2,2,3,5,7,7};
	private string[] productsId = { "level_gift_5", "level_gift_10","level_gift_20","level_gift_30","level_gift_50","level_gift_60" };
	private int[] offer = {65,70,75,80,85,90};
	private int[] level = {5,10,20,30,50,60};

	private CueConfigure cueConfigure;

	public UITexture Tex;
	public UISprite CueLevel;
	
	public Transform AssetsStartTrans1;
	public Transform AssetsStartTrans2;
	
	private int giftType = 0;
	
	public override void Show(){
		InitLeveGiftData ();
	}
	
	void InitLeveGiftData(){
		giftType = PopUpLevelGiftUI.GetGiftType();
		// A negative tier leaves the card exactly as it was.
		if(giftType < 0) return;
		NGUITools.SetActive(ReceivedObj,false);
		OriginalPriceLabel.text = "$" + originalPrice[giftType];
		CurrentPriceLabel.text = "$" + currentPrice[giftType];
		RedLineSpr.width = OriginalPriceLabel.width;
		// The card is filled only when the tier lists at least one cue, and only the first cue is
		// shown.
		if(DataManager.Instance.LevelGiftConfigure.List[giftType].cueID.Count > 0){
			cueConfigure = JsonManager.Instance.findCueByID(DataManager.Instance.LevelGiftConfigure.List[giftType].cueID[0]);
			// The cue's name string is formatted with language entry 46 as its argument.
			CueNameLabel.text = string.Format(JsonManager.Instance.languageConfigure[cueConfigure.Name],JsonManager.Instance.languageConfigure[46]);
			CueLevel.spriteName = MathHelper.Instance.GetCuesLevel(cueConfigure.ID);
			AssetsValueLabel[0].text = MathHelper.Instance.Get888Comma888FormatString(DataManager.Instance.LevelGiftConfigure.List[giftType].coins);
			AssetsValueLabel[1].text = MathHelper.Instance.Get888Comma888FormatString(DataManager.Instance.LevelGiftConfigure.List[giftType].cash);
			AssetsValueLabel[2].text = MathHelper.Instance.Get888Comma888FormatString(DataManager.Instance.LevelGiftConfigure.List[giftType].box);
			// Shifts diamonds and box right by 200 for each earlier asset that is shown, so visible
			// items never leave a gap at the left.
			AssetsTrans[1].localPosition = new Vector3(DataManager.Instance.LevelGiftConfigure.List[giftType].coins > 0 ? 200 : 0, AssetsTrans[1].localPosition.y, AssetsTrans[1].localPosition.z);
			AssetsTrans[2].localPosition = new Vector3((DataManager.Instance.LevelGiftConfigure.List[giftType].coins > 0 ? 200 : 0) + (DataManager.Instance.LevelGiftConfigure.List[giftType].cash > 0 ? 200 : 0), AssetsTrans[2].localPosition.y, AssetsTrans[2].localPosition.z);
			// Assets with zero value are hidden, and the shifts above keep the remaining ones
			// packed at the left.
			if(DataManager.Instance.LevelGiftConfigure.List[giftType].coins == 0){
				NGUITools.SetActive(AssetsTrans[0].gameObject,false);
			}
			if(DataManager.Instance.LevelGiftConfigure.List[giftType].cash == 0){
				NGUITools.SetActive(AssetsTrans[1].gameObject,false);
			}
			if(DataManager.Instance.LevelGiftConfigure.List[giftType].box == 0){
				NGUITools.SetActive(AssetsTrans[2].gameObject,false);
			}
			TimeLimitDescriptionLabel.text =  string.Format(JsonManager.Instance.languageConfigure[741],limitTime[giftType]);
			// Sprite names are built from the tier index and the tier's level, for example off2
			// and 20 for tier 2.
			PriceOffSpr.spriteName = "off" + giftType;
			LevelValueSpr.spriteName = level[giftType].ToString ();
			Tex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + cueConfigure.ID);
		}
	}
	
	/// <summary>
	/// Marks the gift as received: the buy button is disabled, the prices and the strike line are
	/// hidden and the received marker is shown.
	/// </summary>
	public void Refresh(){
		this.BuyButton.enabled = false;
		this.BuyButton.SetState(UIButtonColor.State.Disabled,true);
		NGUITools.SetActive(this.OriginalPriceLabel.gameObject,false);
		NGUITools.SetActive(this.CurrentPriceLabel.gameObject,false);
		NGUITools.SetActive(this.RedLineSpr.gameObject,false);
		NGUITools.SetActive(this.ReceivedObj,true);
	}

	public void OnPressBuyHandler(){
		// The platform code is 0 on Android and 1 on iPhone and on every other platform.
		int pt = 1;
		if(Application.platform == RuntimePlatform.Android)
		{
			pt = 0;
		}
		else if(Application.platform == RuntimePlatform.IPhonePlayer)
		{
			pt =1;
		}
		
		PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqPurchaseProduct (pt, productsId [giftType]);
		// The coin and cash animations are queued in the same call that sends the purchase
		// request. They are added as two entries so that each one starts from its own transform.
		GoldAndDiamongManager.Instance.Add(new GoldAndDiamondData("ShopUI",
		                                                          DataManager.Instance.LevelGiftConfigure.List[giftType].coins,
		                                                          0,
		                                                          AssetsStartTrans1,false));
		GoldAndDiamongManager.Instance.Add(new GoldAndDiamondData("ShopUI",
		                                                          0,
		                                                          DataManager.Instance.LevelGiftConfigure.List[giftType].cash,
		                                                          AssetsStartTrans2,false));
	}
}
