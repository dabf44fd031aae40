/*
 * Holds one wheel slot: Init reads its type, amount and weight from a config string and picks the
 * icon. The angle range is not set by Init.
 */
using System;
using UnityEngine;

public class WrapItem : MonoBehaviour
{

    public int ItemRank;
    public float MaxAngle;
    public float MinAngle;
    public int ItemType;
    public int ItemNum;

    public UILabel NumLabel;
    public UISprite Icon;
    public UISprite AdsIcon;

    public void Init(string data)
    {
        // Records are "type|num|rank" separated by '#', and the loop skips the last piece. So
        // "1|500|3000#" splits into the record and an empty string, and only the record is read.
        // With several records, the last one before the final '#' wins.
        string[] strlist = data.Split('#');

        for (int i = 0; i < strlist.Length - 1; i++)
        {
            string[] datalist = strlist[i].Split('|');
            ItemType = int.Parse(datalist[0]);
            ItemNum = int.Parse(datalist[1]);
            ItemRank = int.Parse(datalist[2]);
        }
       
        NumLabel.text = ItemNum.ToString();

        // Ad slots reuse the gold icon with the ad badge and always show 1.
        if (ItemType == RewardType.Ads)
        {
            Icon.spriteName = "gold";
            NumLabel.text = "1";
            NGUITools.SetActive(AdsIcon.gameObject,true);
        }
        else if (ItemType == RewardType.Coins)
        {
            Icon.spriteName = "gold";
            NGUITools.SetActive(AdsIcon.gameObject,false);
        }
        else if (ItemType == RewardType.Cash)
        {
            Icon.spriteName = "cash";
            NGUITools.SetActive(AdsIcon.gameObject,false);
        }
        else if (ItemType == RewardType.Box)
        {
            Icon.spriteName = "chest";
            NGUITools.SetActive(AdsIcon.gameObject,false);
        }
    }
}
