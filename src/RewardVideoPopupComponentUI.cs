/*
 * Fills one reward row: the label shows the count with a plus sign, and the icon sprite is picked
 * by asset type.
 */
using UnityEngine;
using Protocol;

public class RewardVideoPopupComponentUI : BaseUI {

    public UISprite IconSpr;

    public UILabel RewardLabel;

    public override void Show()
    {
        
    }

    public void Init(int assetType,long count)
    {
        RewardLabel.text = "+" + count;
        switch (assetType)
        {
            case AssetType.BOX:
                IconSpr.spriteName = "宝箱30";
                break;
            case AssetType.COINS:
                IconSpr.spriteName = "gold";
                break;
            case AssetType.CASH:
                IconSpr.spriteName = "cash";
                break;
            case AssetType.EXP:
                IconSpr.spriteName = "IconExp";
                break;
            // Other asset types keep whatever sprite was set before.
            default:
                break;
        }
    }

}
