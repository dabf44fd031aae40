/*
 * A shop box card that shows the count and price from the shop treasure config at its index,
 * discounted by BoxOff when that factor is not 1. On purchase it either confirms and requests the
 * buy, or offers to open the shop's diamond tab.
 */
using UnityEngine;

public class TreasureComponentUI : BaseUI
{
	public int Price;

	public int num;
	public UILabel Num;
	public UILabel PriceLabel;
	public int ItemId;
	public UISprite BoxOff;
	
	ShopTreasureConfigure configure;

	public UITexture Bg;
	public UISprite Icon;

	/// <summary>
	/// Keeps full scale when two backgrounds plus 20 fit in the logic width, and otherwise scales
	/// to 0.75. For example, Bg 300 with width 600 needs 620, which does not fit, so the card is
	/// scaled to 0.75.
	/// </summary>
	void Awake ()
	{
		if (Bg.width * 2 + 20 < UIManager.Instance.logicWidth) {
			transform.localScale = Vector3.one;
		} else {
			transform.localScale *= 0.75f; 
		}
	}

	public void Init (int  index)
	{
		ItemId = index;
		configure = JsonManager.Instance.shopTreasureConfigure [index];
		num = configure.Num;
		Num.text = num + " x " + JsonManager.Instance.languageConfigure [544];
		if (DataManager.Instance.SpecialActivityConf.BoxOff != 1) {
			BoxOff.gameObject.SetActive (true);
			// Adding 0.5 before the int cast rounds to the nearest value: price 90 at BoxOff 0.75
			// gives 67.5 + 0.5, which becomes 68.
			int price = (int)(configure.Price * DataManager.Instance.SpecialActivityConf.BoxOff + 0.5f);
			Price = price;
			PriceLabel.text = price.ToString ();
		} else {
			BoxOff.gameObject.SetActive (false);
			Price = configure.Price;
			PriceLabel.text = configure.Price.ToString ();
		}

		// Moves the icon to half the price label's width only while it still sits at x 10.
		if (Icon.transform.localPosition.x == 10) {
			Icon.transform.localPosition = new Vector3 (PriceLabel.width / 2, 0, 0);
		}
	}
	
	public void OnPressPurchaseHandler ()
	{
		// Compares Price with the cash balance. With enough cash, a confirm warning's OK requests
		// the buy of ItemId. Otherwise the warning's OK switches an open ShopUI to its diamond
		// tab.
		if (Price <= PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash) {
			WarnningStruct warnning = new WarnningStruct (string.Empty, string.Format (JsonManager.Instance.languageConfigure [547], Price, num), delegate {
				AudioManager.Instance.PlaySound (14);
				PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuy (ItemId);
				UIManager.Instance.Hide ("WarnningUI");
			}, delegate {
				UIManager.Instance.Hide ("WarnningUI");
			}, 
		    1,
		    0);
			WarnningUI.AddWarnning (warnning);
		} else {
			WarnningStruct warnning = new WarnningStruct (string.Empty, JsonManager.Instance.languageConfigure [245], delegate {
				if (UIManager.Instance.ContainsUI ("ShopUI")) {
					(UIManager.Instance.GetUI ("ShopUI") as ShopUI).OnPressDiamondHandler ();
				}
				UIManager.Instance.Hide ("WarnningUI");
			}, delegate {
				UIManager.Instance.Hide ("WarnningUI");
			}, 
		    1,
		    0);

			WarnningUI.AddWarnning (warnning);

		}
	}
}
