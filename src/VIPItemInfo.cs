/*
 * Holds the labels and background sprites for one VIP tier row; PopUpVIPUI writes the label texts.
 */
using UnityEngine;

public class VIPItemInfo : MonoBehaviour 
{
    public UILabel VipBonus;
    public UILabel ExpBonus;
    public UILabel FreeGoldCoins;
    public UILabel JewelsPurchase;
    public UILabel GoldCoinsPurchase;
    public UISprite VipBG;
    public UISprite ExpBG;
    public UISprite FreeGoldCoinsBG;
    public UISprite JewelsPurchaseBG;
    public UISprite GoldCoinsPurchaseBG;

    
}
