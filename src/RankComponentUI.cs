/*
 * One row of the ranking list, filled either from a server DatabaseObject for another player or
 * from the current player's own data. Init sets the rank badge, highlight, default icons and text,
 * and starts downloads for head and country icons not yet in the ranking popup's shared Icons
 * cache. Each download first stores a placeholder under its key, so later rows skip that key, then
 * replaces it on success. Update polls the cache every frame and copies the icons into this row
 * and into an open role info popup. SetRankShow and SetNoRankShow fill the player's own row, and
 * SetRewardShow lays out up to three reward slots.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

public class RankComponentUI : BaseUI
{
    public  int index;
    public  int realIndex;

    public static Texture2D DefaultHeadIcon = null;
    public UISprite   BackGroundSpr;
    PlayerContestAssets  PlayerContes = new PlayerContestAssets();
    PlayerTechAssets PlayerTech = new PlayerTechAssets();

    public GameObject   LightBG;

    public UILabel     RankingLabel;
    public UISprite RankingSpr;
    public UITexture      RoleIcon;
    public UILabel      RoleName;
    public UILabel      RoleLevel;
    public UILabel      WinningsLabel;
    public UISprite     WinningsSpr;
    public GameObject RewardObj;

    public  PopUpRankingListUI RankingUI;
    AssetStruct RewardAsset;

    public GameObject[] Rewards;
    public UISprite        Reward1Spr;
    public UISprite        Reward2Spr;
    public UISprite        Reward3Spr;
    public UILabel        Reward1Label;
    public UILabel        Reward2Label;
    public UILabel        Reward3Label;

    public UILabel NoRanks;

    public UITexture CountryTex;
    public static Texture2D DefaultCountryIcon;
    DatabaseObject dataBaseObj = null;

    Coroutine  HeadLoadCoro;
    Coroutine  CountryIconLoadCoro;

    string     CurrentRoleServerId;

    Texture2D  roleIcon = null;
    Texture2D  roleCountry = null;
    public override void Show()
    {
        // The default flag is loaded once and shared by all rows through a static field.
        if(DefaultCountryIcon == null)
        {
            DefaultCountryIcon = Resources.Load<Texture2D>("C");
        }
        for (int i = 0; i < Rewards.Length; i++)
        {
            Rewards[i].SetActive(false);
        }
        // If the ranking popup is absent, RankingUI stays null and Update does nothing.
        if (UIManager.Instance.ContainsUI("PopUpRankingListUI"))
        {
            RankingUI = UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI;
        }
        // The highlight, rank number and rank sprite start hidden; Init or the Set methods choose
        // which one to show.
        NGUITools.SetActive(LightBG.gameObject, false);
        NGUITools.SetActive(RankingLabel.gameObject, false);
        NGUITools.SetActive(RankingSpr.gameObject, false);

        base.Show();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void Update()
    {
        if (RankingUI == null || dataBaseObj == null)
            return;

        // Because this check runs every frame, a texture that finishes downloading later replaces
        // the default, and the role info popup is refreshed too if it is open.
        if( dataBaseObj.Contains("IconUrl") && RankingUI.Icons.ContainsKey(dataBaseObj["IconUrl"] as string) )
        {
            RoleIcon.mainTexture = RankingUI.Icons[dataBaseObj["IconUrl"] as string];
            if (UIManager.Instance.ContainsUI("PopupRoleInfo"))
                (UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo).RefreshHeadIcon(dataBaseObj, RankingUI.Icons[dataBaseObj["IconUrl"] as string]);
        }

        if( dataBaseObj.Contains("Country") && RankingUI.Icons.ContainsKey(dataBaseObj["Country"] as string) )
        {
            CountryTex.mainTexture = RankingUI.Icons[dataBaseObj["Country"] as string];
            if (UIManager.Instance.ContainsUI("PopupRoleInfo"))
                (UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo).RefreshCountryIcon(dataBaseObj, RankingUI.Icons[dataBaseObj["Country"] as string]);
        }
    }
    
    public void Init(DatabaseObject DBobj, int index, int realIndex)
    {
        dataBaseObj = DBobj;
        CurrentRoleServerId = dataBaseObj.Key;
        this.index = index;
        this.realIndex = realIndex;

        // Ranks are zero-based. realIndex 0 to 2 shows sprites "1" to "3", and realIndex 5 shows
        // the label "6".
        if (realIndex <= 2)
        {
            RankingSpr.spriteName = (realIndex + 1) + "";
            NGUITools.SetActive(RankingSpr.gameObject, true);
            NGUITools.SetActive(RankingLabel.gameObject, false);
        }
        else
        {
            RankingLabel.text = (realIndex + 1).ToString();
            NGUITools.SetActive(RankingLabel.gameObject, true);
            NGUITools.SetActive(RankingSpr.gameObject, false);
        }
        // The row is highlighted when its rank equals the player's own rank; any other page is
        // compared with the country rank.
        if (RankingUI.currentPage == 1)//1为世界排名
        {
            if (RankingUI.ThisWorldRank == realIndex)
            {
                NGUITools.SetActive(LightBG, true);
            }
            else
            {
                NGUITools.SetActive(LightBG, false);
            }
        }
        else
        {
            if (RankingUI.ThisCountryRank == realIndex)
            {
                NGUITools.SetActive(LightBG, true);
            }
            else
            {
                NGUITools.SetActive(LightBG, false);
            }
        }

        // These defaults stay until Update finds the downloaded textures in the cache.
        RoleIcon.mainTexture = DefaultHeadIcon; ;
        CountryTex.mainTexture = DefaultCountryIcon;

        string roleIconUrl = DBobj["IconUrl"] as string;

        // This picks the fallback head texture from the icon key and writes it to the static
        // DefaultHeadIcon, which LoadIcon then stores as the placeholder.
        LoadDefalutHeadIcon(roleIconUrl);
        // The coroutines run on UIManager, so they are tied to UIManager's lifetime rather than
        // this row's. The key check prevents a second download of the same URL.
        if (!string.IsNullOrEmpty(roleIconUrl) && RankingUI != null && !RankingUI.Icons.ContainsKey(roleIconUrl))
        {
            UIManager.Instance.StartCoroutine(LoadIcon(roleIconUrl));
        }

        // The country code doubles as the cache key for its flag.
        roleIconUrl = DBobj["Country"] as string;
        if (!string.IsNullOrEmpty(roleIconUrl) && RankingUI != null &&  !RankingUI.Icons.ContainsKey(roleIconUrl))
        {
            UIManager.Instance.StartCoroutine(DowloadCountryIcon(roleIconUrl));
        }

        RoleLevel.text = ((int)DBobj["Level"]).ToString(); ;
        // A missing or empty nickname is shown as Guest.
        if (DBobj["NickName"] == null || DBobj["NickName"] == string.Empty)
        {
            RoleName.text = "Guest";
        }
        else
        {
            RoleName.text = DBobj["NickName"] as string;
        }

        WinningsLabel.text = MathHelper.Instance.SetCoinsShow(DBobj.GetLong("Winnings1"));
    }

    System.Collections.IEnumerator DowloadCountryIcon(string country)
    {
        // Storing the placeholder first marks the key as taken for other rows; if the request
        // fails, the placeholder stays. The code is lowercased into the file name, so "US"
        // requests flag_us.
        RankingUI.Icons[country] = DefaultCountryIcon;
        WWW www = new WWW("https://images.example/PoolImageSrc/blob/master/country_flag/flag_" + country.ToLower() + ".png?raw=true");
        // Yields once per frame until the request completes.
        while (!www.isDone)
        {

            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        RankingUI.Icons[country] = www.texture;
    }

    System.Collections.IEnumerator LoadIcon(string url)
    {
        // The head icon URL is both the request address and the cache key, with the same
        // placeholder-first handling as the flag download.
        RankingUI.Icons[url] = DefaultHeadIcon;
        WWW www = new WWW(url);
        while (!www.isDone)
        {
            yield return null;
        }
        if (!string.IsNullOrEmpty(www.error))
        {
            yield break;
        }
        RankingUI.Icons[url] = www.texture;
    }

    /// <summary>
    /// SetMyInfo
    /// </summary>
    void InitMyInfo()
    {
        // The reward and no-rank markers start hidden and are shown only by the week check below.
        NGUITools.SetActive(RewardObj, false);
        NGUITools.SetActive(NoRanks.gameObject, false);

        // The head texture is assigned in a callback rather than right away.
        PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl, (Texture2D icon) => {
            RoleIcon.mainTexture = icon;
        }, -1);

        RoleLevel.text = PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
        RoleName.text = PlayerDataManager.Instance.currRoledata.userbase.NickName;
        // When Week1 is 0, the stored winnings are shown with no week check. Otherwise the
        // winnings count only if Week1 equals the current week number; if it does not, 0 is shown
        // along with the no-rank note. The country icon is set only when Week1 is nonzero.
        if (PlayerDataManager.Instance.currRoledata.userbase.Week1 == 0)
        {
            WinningsLabel.text = MathHelper.Instance.SetCoinsShow(PlayerDataManager.Instance.currRoledata.userbase.Winnings1);
        }
        else
        {
            if (WorldRankManager.Instance.GetThisWeekNumber() == PlayerDataManager.Instance.currRoledata.userbase.Week1)//对比本周时间戳
            {
                WinningsLabel.text = MathHelper.Instance.SetCoinsShow(PlayerDataManager.Instance.currRoledata.userbase.Winnings1);
                if (PlayerDataManager.Instance.currRoledata.userbase.Winnings1 != 0)
                {
                    NGUITools.SetActive(RewardObj, true);
                }
            }
            else
            {
                WinningsLabel.text = MathHelper.Instance.SetCoinsShow(0);
                NGUITools.SetActive(NoRanks.gameObject, true);
            }
            if (PlayerDataManager.Instance.currRoledata.userbase.countryIcon != null)
            {
                CountryTex.mainTexture = PlayerDataManager.Instance.currRoledata.userbase.countryIcon;
            }
        }
    }
    /// <summary>
    /// 对没排名的人设置UI
    /// </summary>
    public void SetNoRankShow()
    {
        NGUITools.SetActive(RankingSpr.gameObject, false);
        NGUITools.SetActive(RankingLabel.gameObject, true);
        // Entry 727 of the language table replaces the rank number for a player with no rank.
        RankingLabel.text = JsonManager.Instance.languageConfigure[727];

        InitMyInfo();
    }

    /// <summary>
    /// 对有些名次人设置UI
    /// </summary>
    /// <param name="rank"></param>
    public void SetRankShow(int rank)
    {
        // The rank is zero-based here too: 0 shows sprite "1" and 3 shows the label "4".
        if (rank <= 2)
        {
            RankingSpr.spriteName = (rank + 1).ToString();
            NGUITools.SetActive(RankingSpr.gameObject, true);
            NGUITools.SetActive(RankingLabel.gameObject, false);
        }
        else
        {
            RankingLabel.text = (rank + 1).ToString();
            NGUITools.SetActive(RankingLabel.gameObject, true);
            NGUITools.SetActive(RankingSpr.gameObject, false);
        }
        InitMyInfo();
    }
    public void SetRewardShow(AssetStruct assets)
    {
        // Slots fill from the right. With a box, the slots show gold, diamond and box, and the
        // gold slot is hidden when coins are 0. With cash but no box, slot 1 holds gold and slot 2
        // holds diamonds. With coins only, slot 2 shows gold, so 500 coins show "x500" there. When
        // all three are 0, nothing changes.
        if (assets.box != 0)
        {
            Rewards[0].SetActive(assets.coins != 0);
            Rewards[1].SetActive(true);
            Rewards[2].SetActive(true);
            Reward1Spr.spriteName = "BtnGold";
            Reward2Spr.spriteName = "BtnDiamond";
            Reward3Spr.spriteName = "BtnBox";
            Reward1Label.text = "x" + assets.coins.ToString();
            Reward2Label.text = "x" + assets.cash.ToString();
            Reward3Label.text = "x" + assets.box.ToString();
        }
        else if (assets.cash != 0)
        {
            Rewards[0].SetActive(false);
            Rewards[1].SetActive(assets.coins != 0);
            Rewards[2].SetActive(true);
            Reward2Spr.spriteName = "BtnGold";
            Reward3Spr.spriteName = "BtnDiamond";
            Reward2Label.text = "x" + assets.coins.ToString();
            Reward3Label.text = "x" + assets.cash.ToString();
        }
        else if (assets.coins != 0)
        {
            Rewards[0].SetActive(false);
            Rewards[1].SetActive(false);
            Rewards[2].SetActive(true);
            Reward3Spr.spriteName = "BtnGold";
            Reward3Label.text = "x" + assets.coins.ToString();
        }
    }

    public void OnPressOpenRoleInfoUI()
    {
        // Only the contest load's callback closes Loading and opens the role info popup; the tech
        // load's callback does nothing.
        UIManager.Instance.CreateUI("Loading");
        PlayerTech.Load(CurrentRoleServerId, delegate() { }, null);
        PlayerContes.Load(CurrentRoleServerId, delegate ()
        {
            UIManager.Instance.DestroyUI("Loading");
            UIManager.Instance.CreateUI("PopupRoleInfo");
            (UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo).InitRankRoleInfo(dataBaseObj, PlayerContes, PlayerTech);
        }, null);
    }

    private void LoadDefalutHeadIcon(string roleIconnPath)
    {
        string str = string.Empty;
        // Keys X, M1 and M2 select bundled textures. Any other key, including a URL or null, falls
        // back to Texture/default.
        switch (roleIconnPath)
        {
            case "X":
                str = "Texture/default";
                break;
            case "M1":
                str = "Texture/Head/头像1";
                break;
            case "M2":
                str = "Texture/Head/头像3";
                break;
            default:
                str = "Texture/default";
                break;
        }
        // The result goes into a static field, so it changes the fallback for every row.
        DefaultHeadIcon = Resources.Load<Texture2D>(str);
    }
}
