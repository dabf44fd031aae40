/*
 * Drives a pop-up that shows weekly world and country leaderboards, the player's current and
 * last-week rank and reward, a countdown to the week's end, and the player's coin and diamond
 * totals. A tab handler sets the tab visuals and calls RealChangePage, which starts a coroutine
 * that clears this page's cached lists, asks WorldRankManager for this week's ranks, last week's
 * ranks and the reward table, and polls its flags each frame. CheckDataRefresh then copies each
 * newly arrived list, points DBObj at the page's list and rebuilds through ChangePage, and
 * RefreshReward paints rewards. Update recycles a pool of eight row components while scrolling
 * instead of creating one per entry.
 */
using System.Linq;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using PlayerIOClient;

public class PopUpRankingListUI : PopUpMenuBaseUI
{

    public UILabel claimbtn;
    public GameObject effet;
    public UILabel NoCountryInfomation;
    public UIScrollBar scrollbar2;
    public GameObject DonotHaveCountry;
    public GameObject BGWorld;
    public GameObject BgCountry;
    public UIScrollBar scrollbar;
    /// <summary>
    /// Seven digit labels filled by SetShowTimer in order: days, then tens and ones of hours,
    /// minutes and seconds.
    /// </summary>
    public List<UILabel> counterDown;
    public UIPanel Panel;
    public Transform ListTrans;
    public UILabel WorldLabel;
    public UILabel CountryLabel;
    public UISprite WorldSPr;
    public UISprite CountrySpr;
    public UIButton WorldBtn;
    public UIButton CountryBtn;
    public UIScrollView Scrollview;

    public UILabel RemainingTimeLabel;

    public UILabel LastWeekMyWinninsLabel;
    public GameObject LoadingObj;
    public GameObject ListScriptObj;
    public GameObject ClaimObj;

    public UISprite LastWeekMyRankIcon;
    public UILabel MyRanksLabel;
    public RankComponentUI MyRankComUI;

    /// <summary>
    /// Three reward slots that SetRewardShow fills from the right-hand end, hiding slots it does
    /// not need.
    /// </summary>
    public GameObject[] LastWeekMyRewards;
    public UISprite LastWeekMyReward1Spr;
    public UISprite LastWeekMyReward2Spr;
    public UISprite LastWeekMyReward3Spr;
    public UILabel LastWeekMyReward1Label;
    public UILabel LastWeekMyReward2Label;
    public UILabel LastWeekMyReward3Label;

    [System.NonSerialized]
    public Dictionary<string, Texture2D> Icons = new Dictionary<string, Texture2D>();

    /// <summary>
    /// Holds CountryPage or WorldPage once a page has loaded; Awake sets it to -1 so the first
    /// ChangePage call can never be skipped as a repeat.
    /// </summary>
    public int currentPage;

    public const int CountryPage = 0;
    public const int WorldPage = 1;

    /// <summary>
    /// Zero-based positions returned by MyRanking; InitData sets them to -1 while the matching list
    /// is null and treats -1 as unranked.
    /// </summary>
    public int ThisCountryRank;
    public int ThisWorldRank;

    public List<AssetStruct> ThisWorldReward;
    public List<AssetStruct> ThisCountryReward;
    /// <summary>
    /// Per-rank reward table from Top50Reward, indexed by a row's realIndex; entries may be null
    /// and are then left undrawn.
    /// </summary>
    public AssetStruct[] Assets;

    /// <summary>
    /// Size of the row pool; Update's recycling test also checks for eight rows, so the two must
    /// agree.
    /// </summary>
    private int maxSize = 8;

    /// <summary>
    /// A null list means a reload for that page is pending: the coroutines null these and
    /// CheckDataRefresh fills them when the data flags are set.
    /// </summary>
    private List<DatabaseObject> WorldDBObj = new List<DatabaseObject>();
    private List<DatabaseObject> CountryObj = new List<DatabaseObject>();

    private List<DatabaseObject> LastWorldDBObj = new List<DatabaseObject>();
    private List<DatabaseObject> LastCountryDBObj = new List<DatabaseObject>();

    /// <summary>
    /// The list the rows currently show; it is assigned WorldDBObj or CountryObj itself, not a
    /// copy.
    /// </summary>
    private List<DatabaseObject> DBObj = new List<DatabaseObject>();

    /// <summary>
    /// Pool of row components; it grows up to maxSize and is reused across pages and reloads.
    /// </summary>
    private List<RankComponentUI> ListScript;

    private int LastWorldRank = -1;
    private int LastCountryRank = -1;

    /// <summary>
    /// Last week's winnings chosen in Show; RefreshReward shows last week's reward only when this
    /// is above zero.
    /// </summary>
    private long LastWeekMyWinnins;

    private Texture2D WorldIcon;
    private Texture2D CountryIcon;

    public UILabel GoldLabel;
    public UILabel DiamondLabel;

    public GameObject ShowBoxEct;

    /// <summary>
    /// Rest height of ListTrans; Update measures scroll distance from it. sumY is the stacked
    /// height set by ResetPosition and starts positive so Update's guard passes.
    /// </summary>
    private float startY = 140;
    private float sumY = 100;

    /// <summary>
    /// Runs once before Show: caches an icon, sets the claim button text from the language table
    /// and prepares the empty row pool.
    /// </summary>
    private void Awake()
    {
        if (WorldIcon == null)
        {
            WorldIcon = Resources.Load<Texture2D>("C");
        }

        claimbtn.text = JsonManager.Instance.languageConfigure[726];
       

        currentPage = -1;
        UIName = "PopUpRankingListUI";

        ListScript = new List<RankComponentUI>();
    }

    /// <summary>
    /// Hides the claim button, list and last-week badge before base.Show so nothing from an earlier
    /// opening is seen while new data loads.
    /// </summary>
    public override void Show()
    {
        NGUITools.SetActive(DonotHaveCountry, false);
        Debug.Log( PlayerDataManager.Instance.currRoledata.serverID);
        
        NGUITools.SetActive(ClaimObj, false);

        NGUITools.SetActive(ListScriptObj, false);
        NGUITools.SetActive(LastWeekMyRankIcon.gameObject, false);
        NGUITools.SetActive(MyRanksLabel.gameObject, false);

        base.Show();

        // userbase keeps two week slots (Week1/Winnings1 and Week2/Winnings2); the slot whose week
        // equals last week supplies the winnings. Example: this week 20 gives currWeek 19, and
        // Week2 of 19 selects Winnings2.
        int currWeek = WorldRankManager.Instance.GetThisWeekNumber() - 1;
        if (PlayerDataManager.Instance.currRoledata.userbase.Week1 == currWeek)
        {
            this.LastWeekMyWinninsLabel.text = MathHelper.Instance.SetCoinsShow(PlayerDataManager.Instance.currRoledata.userbase.Winnings1);
            this.LastWeekMyWinnins = PlayerDataManager.Instance.currRoledata.userbase.Winnings1;
        }
        else if (PlayerDataManager.Instance.currRoledata.userbase.Week2 == currWeek)
        {
            this.LastWeekMyWinninsLabel.text = MathHelper.Instance.SetCoinsShow(PlayerDataManager.Instance.currRoledata.userbase.Winnings2);
            this.LastWeekMyWinnins = PlayerDataManager.Instance.currRoledata.userbase.Winnings2;
        }
        else
        {
            this.LastWeekMyWinninsLabel.text = "0";
            this.LastWeekMyWinnins = 0;
        }
        // Players without a country lose the Country tab and see a notice instead.
        if (string.IsNullOrEmpty(PlayerDataManager.Instance.currRoledata.userbase.Country))
        {
            NGUITools.SetActive(this.CountryBtn.gameObject, false);
            NGUITools.SetActive(this.DonotHaveCountry, true);
            NoCountryInfomation.text = JsonManager.Instance.languageConfigure[775];
        }

        Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins, PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
        // Opening always starts on the World tab, which begins the first data load.
        OnPressWorldHanlder();
    }

    public override void Hide()
    {
        base.Hide();
    }

    /// <summary>
    /// if component Worldrank or Last
    /// </summary>
    public void InitData()
    {

        // Computes last week's and this week's rank for both pages, then updates the last-week
        // badge and the player's own row for currentPage only.
        if (PlayerDataManager.Instance.currRoledata == null)
            return;

        // A null list means its data is still loading, so the rank is marked unknown rather than
        // looked up.
        if (LastWorldDBObj != null)
        {
            LastWorldRank = WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, LastWorldDBObj);
        }
        else
        {
            LastWorldRank = -1;
        }
        if (LastCountryDBObj != null)
        {
            LastCountryRank = WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, LastCountryDBObj);
        }
        else
        {
            LastCountryRank = -1;
        }

        if (this.WorldDBObj != null)
        {
            ThisWorldRank = WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, this.WorldDBObj);
        }
        else
        {
            ThisWorldRank = -1;
        }
        if (this.CountryObj != null)
        {
            ThisCountryRank = WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, this.CountryObj);
        }
        else
        {
            ThisCountryRank = -1;
        }

        if (currentPage == WorldPage)
        {
            // -1 shows a placeholder text, ranks 0 to 2 show a sprite named "1" to "3", and later
            // ranks show a one-based number. Example: LastWorldRank 5 shows "6".
            if (LastWorldRank == -1)
            {
                NGUITools.SetActive(LastWeekMyRankIcon.gameObject, false);
                NGUITools.SetActive(MyRanksLabel.gameObject, true);
                MyRanksLabel.text = JsonManager.Instance.languageConfigure[727];
            }
            else if (LastWorldRank > 2)
            {
                NGUITools.SetActive(LastWeekMyRankIcon.gameObject, false);
                NGUITools.SetActive(MyRanksLabel.gameObject, true);
                MyRanksLabel.text = (LastWorldRank + 1).ToString();
            }
            else
            {
                NGUITools.SetActive(LastWeekMyRankIcon.gameObject, true);
                NGUITools.SetActive(MyRanksLabel.gameObject, false);
                LastWeekMyRankIcon.spriteName = (LastWorldRank + 1).ToString();
            }
            if (ThisWorldRank == -1)
            {
                MyRankComUI.SetNoRankShow();
            }
            else
            {
                MyRankComUI.SetRankShow(ThisWorldRank);
            }
        }
        else
        {
            // Same three-way choice as the world branch, driven by the country ranks.
            if (LastCountryRank == -1)
            {
                NGUITools.SetActive(LastWeekMyRankIcon.gameObject, false);
                NGUITools.SetActive(MyRanksLabel.gameObject, true);
                MyRanksLabel.text = JsonManager.Instance.languageConfigure[727];
            }
            else if (LastCountryRank > 2)
            {
                NGUITools.SetActive(LastWeekMyRankIcon.gameObject, false);
                NGUITools.SetActive(MyRanksLabel.gameObject, true);
                MyRanksLabel.text = (LastCountryRank + 1).ToString();
            }
            else
            {
                NGUITools.SetActive(LastWeekMyRankIcon.gameObject, true);
                NGUITools.SetActive(MyRanksLabel.gameObject, false);
                LastWeekMyRankIcon.spriteName = (LastCountryRank + 1).ToString();
            }
            if (ThisCountryRank == -1)
            {
                MyRankComUI.SetNoRankShow();
            }
            else
            {
                MyRankComUI.SetRankShow(ThisCountryRank);
            }
        }

    }

    /// <summary>
    /// create up to maxSize componentUI
    /// </summary>
    private void CreateComponents()
    {
        // Fills at most maxSize rows; a list of 30 entries still gets only eight rows, which
        // Update later rebinds while scrolling.
        int num = Mathf.Min(maxSize, DBObj.Count);


        int i = 0;
        for (; i < num; ++i)
        {
            // The pool only grows when the loop reaches its end, so each row is created once and
            // reused on later calls.
            if (i == ListScript.Count)
            {
                UIManager.Instance.CreateComponentUI("RankComponentUI", ListTrans, i);
                ListScript.Add(UIManager.Instance.GetComponentUI("RankComponentUI", i) as RankComponentUI);
            }

            NGUITools.SetActive(ListScript[i].gameObject, true);
            // On a fresh fill, row i is bound to entry i, so its index and realIndex match.
            ListScript[i].Init(DBObj[i], i, i);
            Scrollview.ResetPosition();
        }

        // Stacks the rows after they are active and sets both scrollbars back to the top.
        ResetPosition();
        scrollbar.value = 0;
        scrollbar2.value = 0;
        // Rows past the data count are hidden. Example: 3 entries with 8 pooled rows hides rows 3
        // to 7.
        for (i = DBObj.Count; i < ListScript.Count; ++i)
        {
            NGUITools.SetActive(ListScript[i].gameObject, false);
        }

    }

    /// <summary>
    /// Refreshes the countdown every frame, then handles row recycling and the visibility of
    /// ShowBoxEct.
    /// </summary>
    private void Update()
    {
        SetShowTimer();
        // Recycling only runs when there are more entries than rows and the pool is full.
        if (sumY > 0 && DBObj.Count > 8 && ListScript.Count == 8)
        {
            // When the content has scrolled up by more than one row (background height plus a
            // 2-unit gap, scaled) and the last row is not yet on the final entry, it moves back
            // down one row and every row advances one entry. Example: height 90, scale 1, startY
            // 140: this fires once y passes 232.
            if (ListTrans.transform.localPosition.y - startY > (ListScript[0].BackGroundSpr.height + 2) * UIManager.screenRationToNormal && ListScript[maxSize - 1].realIndex < (DBObj.Count - 1))
            {
                ListTrans.transform.localPosition -= 
                    new Vector3(0, (ListScript[0].BackGroundSpr.height + 2) * UIManager.screenRationToNormal, 0);

                // Moves the panel's clip window together with ListTrans, so the shift does not
                // show on screen.
                Panel.clipOffset = new Vector2(0, -92 - ListTrans.transform.localPosition.y);
                for (int i = 0; i < maxSize; ++i)
                {
                    UpdateItem(i, ListScript[i].realIndex + 1);
                }

                // The scrollbar follows the first row's entry index, divided by a fixed 43.
                scrollbar.value = (float)(ListScript[0].realIndex + 1) / 43f;
            }
            // Reverse case: when the content drops below its rest height and the first row is not
            // on entry 0, it moves up one row and every row steps back one entry.
            if (ListTrans.transform.localPosition.y - startY < 0 && ListScript[0].realIndex > 0)
            {
                ListTrans.transform.localPosition +=
                    new Vector3(0, (ListScript[maxSize - 1].BackGroundSpr.height + 2) * UIManager.screenRationToNormal, 0);

                Panel.clipOffset = new Vector2(0, -92 - ListTrans.transform.localPosition.y);
                for (int i = 0; i < maxSize; ++i)
                {
                    UpdateItem(i, ListScript[i].realIndex - 1);
                }
                scrollbar.value = (float)(ListScript[0].realIndex + 1) / 43f;
            }
        }

        // ShowBoxEct is shown only while this pop-up is on top of OpenedMenuStack.
        if (OpenedMenuStack.Count == 0)
            return;
        if (OpenedMenuStack.Peek().Equals(UIName))
        {
            if (!NGUITools.GetActive(ShowBoxEct))
                NGUITools.SetActive(ShowBoxEct, true);
        }
        else
        {
            if (NGUITools.GetActive(ShowBoxEct))
                NGUITools.SetActive(ShowBoxEct, false);
        }

    }

    /// <summary>
    /// Rebinds pool row index to entry realIndex and redraws its reward when Assets has an entry
    /// for that rank.
    /// </summary>
    public void UpdateItem(int index, int realIndex)
    {
        // Mathf.Abs makes the index non-negative before it is used to index DBObj.
        realIndex = Mathf.Abs(realIndex);
        ListScript[index].Init(DBObj[realIndex], index, realIndex);
        if (Assets != null && Assets.Length > ListScript[index].realIndex && Assets[ListScript[index].realIndex] != null)
        {
            ListScript[index].SetRewardShow(Assets[ListScript[index].realIndex]);
        }
    }

    /// <summary>
    /// Stacks all pooled rows downward from y 0, each below the previous by its background height
    /// plus 2; positions are scaled only when set.
    /// </summary>
    public void ResetPosition()
    {
        int y = 0;
        int count = ListScript.Count;
        for (int i = 0; i < count; ++i)
        {
            ListScript[i].transform.localPosition = new Vector3(ListScript[i].transform.localPosition.x , y * UIManager.screenRationToNormal);
            y = y - ListScript[i].BackGroundSpr.height - 2;
        }
        // Total stacked height without the last gap. Example: eight rows of height 90 leave y at
        // -736, giving sumY 734.
        sumY = -y - 2;
    }

    /// <summary>
    /// world rank component show
    /// </summary>
    public void OnPressWorldHanlder()
    {
        // "Btn6" marks the active tab and "Btn5" the inactive one; the matching background is
        // shown before the data reload starts.
        scrollbar2.value = 0;
        this.WorldSPr.spriteName = "Btn6";
        this.CountrySpr.spriteName = "Btn5";
        NGUITools.SetActive(BGWorld, true);
        NGUITools.SetActive(BgCountry, false);
        RealChangePage(WorldPage);
    }

    /// <summary>
    /// country rank componet show
    /// </summary>

    public void OnPressCountryHandler()
    {
        // Mirror of the World handler for the Country tab.
        scrollbar2.value = 0;
        this.WorldSPr.spriteName = "Btn5";
        this.CountrySpr.spriteName = "Btn6";
        NGUITools.SetActive(BGWorld, false);
        NGUITools.SetActive(BgCountry, true);
        RealChangePage(CountryPage);
    }

    /// <summary>
    /// last week see my reward
    /// </summary>
    public void OnpressSeeMyRewardHandler()
    {
        // Creates the reward dialog on first use, otherwise shows the existing one, before filling
        // it.
        if (!UIManager.Instance.ContainsUI("RankGetRewardUI"))
        {

            UIManager.Instance.CreateUI("RankGetRewardUI");
        }
        else
        {
            UIManager.Instance.GetUI("RankGetRewardUI").Show();
        }

        AssetStruct assets;
        if (currentPage == WorldPage)
        {
            // The reward is looked up from the player's position in last week's data for the
            // current page; true marks the world page and false the country page for the dialog.
            assets = WorldRankManager.Instance.MyReward(WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, WorldRankManager.Instance.GetLastWeekWorldRankData), WorldRankManager.Instance.RewardWorldList);
            (UIManager.Instance.GetUI("RankGetRewardUI") as RankGetRewardUI).InitData(assets, true, LastWorldRank);
        }
        else
        {
            assets = WorldRankManager.Instance.MyReward(WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, WorldRankManager.Instance.GetLastWeekCountryRankData), WorldRankManager.Instance.RewardCountryList);
            (UIManager.Instance.GetUI("RankGetRewardUI") as RankGetRewardUI).InitData(assets, false, LastCountryRank);
        }

    }


    /// <summary>
    /// initData and create ComponentUI
    /// </summary>
    private void ChangePage(int pageID, bool force = false)
    {
        // Repeat calls for the same page are skipped unless force is set; CheckDataRefresh forces
        // a rebuild when new data arrives.
        if (pageID == currentPage && !force)
            return;
        currentPage = pageID;
        InitData();
        CreateComponents();
        RefresCliamBtn();
    }

    //refresh claim btn
    public void RefresCliamBtn()
    {
        // Shows the claim button when either stored week slot matches last week with positive
        // winnings; both pages apply the same test.
        int currWeek = WorldRankManager.Instance.GetThisWeekNumber() - 1;
        if (currentPage == WorldPage)
        {
            if (PlayerDataManager.Instance.currRoledata.userbase.Week2 == currWeek && PlayerDataManager.Instance.currRoledata.userbase.Winnings2 > 0
               || PlayerDataManager.Instance.currRoledata.userbase.Week1 == currWeek && PlayerDataManager.Instance.currRoledata.userbase.Winnings1 > 0)
            {
                NGUITools.SetActive(ClaimObj, true);
            }
            else
            {
                NGUITools.SetActive(ClaimObj, false);
            }
        }
        else if (currentPage == CountryPage)
        {
            if (PlayerDataManager.Instance.currRoledata.userbase.Week2 == currWeek && PlayerDataManager.Instance.currRoledata.userbase.Winnings2 > 0
               || PlayerDataManager.Instance.currRoledata.userbase.Week1 == currWeek && PlayerDataManager.Instance.currRoledata.userbase.Winnings1 > 0)
            {
                NGUITools.SetActive(ClaimObj, true);
            }
            else
            {
                NGUITools.SetActive(ClaimObj, false);
            }
        }
    }

    /// <summary>
    /// Hides the last-week reward slots and the list, shows the loading object, and starts the
    /// page's loading coroutine.
    /// </summary>
    private void RealChangePage(int pageID)
    {

        for (int i = 0; i < LastWeekMyRewards.Length; ++i)
        {
            NGUITools.SetActive(LastWeekMyRewards[i], false);
        }
        NGUITools.SetActive(LoadingObj, true);
        NGUITools.SetActive(ListScriptObj, false);
        if (pageID == WorldPage)
        {
            // The coroutine runs on UIManager.Instance, so it is tied to that object's lifetime
            // rather than this pop-up's.
            UIManager.Instance.StartCoroutine(WaitLoadWorldDataComponentUI());
        }
        else
        {
            UIManager.Instance.StartCoroutine(WaitLoadCountryDataComponentUI());
        }

    }

    /// <summary>
    /// Updates reward displays for currentPage once the reward table has arrived: the top-50 table,
    /// this week's reward on the player's row, and last week's reward once both halves of last
    /// week's data are in.
    /// </summary>
    private void RefreshReward()
    {
        if (ListScript == null)
            return;
        if (currentPage == WorldPage)
        {
            if (WorldRankManager.Instance.MarkGetWorldReward)
            {
                Assets = WorldRankManager.Instance.Top50Reward(WorldRankManager.Instance.RewardWorldList);
                AssetStruct thisWeekReward = WorldRankManager.Instance.MyReward(
                     WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, WorldRankManager.Instance.GetThisWeekWorldRankData), WorldRankManager.Instance.RewardWorldList);
                MyRankComUI.SetRewardShow(thisWeekReward);

                if (WorldRankManager.Instance.MarkGetLastWeekWorldRankData1 && WorldRankManager.Instance.MarkGetLastWeekWorldRankData2)
                {
                    if (LastWeekMyWinnins > 0)
                    {
                        AssetStruct assets = WorldRankManager.Instance.MyReward(WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID,
                            WorldRankManager.Instance.GetLastWeekWorldRankData), WorldRankManager.Instance.RewardWorldList);
                        SetRewardShow(assets);
                    }
                    else
                    {
                        // With no winnings an empty AssetStruct is passed; all its amounts are
                        // zero, so SetRewardShow changes nothing and the slots stay hidden.
                        SetRewardShow(new AssetStruct());
                    }
                }
            }
        }
        else
        {
            if (WorldRankManager.Instance.MarkGetCountryReward)
            {
                Assets = WorldRankManager.Instance.Top50Reward(WorldRankManager.Instance.RewardCountryList);
                // this week reward
                AssetStruct thisWeekReward = WorldRankManager.Instance.MyReward(
                  WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID, WorldRankManager.Instance.GetThisWeekCountryRankData), WorldRankManager.Instance.RewardCountryList);
                MyRankComUI.SetRewardShow(thisWeekReward);

                // last week reward
                if (WorldRankManager.Instance.MarkGetLastWeekCountryRankData1 && WorldRankManager.Instance.MarkGetLastWeekCountryRankData2)
                {
                    if (LastWeekMyWinnins > 0)
                    {
                        AssetStruct lastWeekReward = WorldRankManager.Instance.MyReward(WorldRankManager.Instance.MyRanking(PlayerDataManager.Instance.currRoledata.serverID,
                            WorldRankManager.Instance.GetLastWeekCountryRankData), WorldRankManager.Instance.RewardCountryList);
                        SetRewardShow(lastWeekReward);
                    }
                    else
                    {
                        SetRewardShow(new AssetStruct());
                    }
                }
            }

        }

        if (Assets != null)
        {
            // Stops at the first row whose entry index is past the end of Assets.
            for (int i = 0; i < ListScript.Count && ListScript[i].realIndex < Assets.Length; ++i)
            {
                if (Assets[ListScript[i].realIndex] != null)
                    ListScript[i].SetRewardShow(Assets[ListScript[i].realIndex]);

            }
        }
    }

    /// <summary>
    /// Each block acts only when its cached value is null and its data flag is set, so each dataset
    /// is applied once per load.
    /// </summary>
    private void CheckDataRefresh()
    {
        if (WorldDBObj == null)
        {
            if (WorldRankManager.Instance.MarkGetThisWeekWorldRankData)
            {
                WorldDBObj = WorldRankManager.Instance.GetThisWeekWorldRankData;
                DBObj = WorldDBObj;
                ChangePage(WorldPage, true);

                // After a rebuild the list sits just below startY with a matching clip offset, the
                // loading object is hidden and the rows are shown.
                ListTrans.transform.localPosition = new Vector3(0, startY-1, 0);
                Panel.clipOffset = new Vector2(0, - 231);

                NGUITools.SetActive(LoadingObj, false);
                NGUITools.SetActive(ListScriptObj, true);
            }
        }
        if (CountryObj == null)
        {
            if (WorldRankManager.Instance.MarkGetThisWeekCountryRankData)
            {
                CountryObj = WorldRankManager.Instance.GetThisWeekCountryRankData;
                DBObj = CountryObj;
                ChangePage(CountryPage, true);
                ListTrans.transform.localPosition = new Vector3(0, startY-1, 0);
                Panel.clipOffset = new Vector2(0,  - 231);

                NGUITools.SetActive(LoadingObj, false);
                NGUITools.SetActive(ListScriptObj, true);
            }
        }

        // Last week's data only redraws rewards and ranks when the page it belongs to is on
        // screen.
        if (LastWorldDBObj == null)
        {
            if (WorldRankManager.Instance.MarkGetLastWeekWorldRankData1 && WorldRankManager.Instance.MarkGetLastWeekWorldRankData2)
            {
                LastWorldDBObj = WorldRankManager.Instance.GetLastWeekWorldRankData;
                if (currentPage == WorldPage)
                {
                    RefreshReward();
                    InitData();
                }
            }
        }
        if (LastCountryDBObj == null)
        {
            if (WorldRankManager.Instance.MarkGetLastWeekCountryRankData1 && WorldRankManager.Instance.MarkGetLastWeekCountryRankData2)
            {
                LastCountryDBObj = WorldRankManager.Instance.GetLastWeekCountryRankData;

                if (currentPage == CountryPage)
                {
                    RefreshReward();
                    InitData();
                }
            }
        }

        // The reward tables are cached the same way, redrawing only when their page is current.
        if (ThisCountryReward == null)
        {
            if (WorldRankManager.Instance.MarkGetCountryReward)
            {
                ThisCountryReward = WorldRankManager.Instance.RewardCountryList;
                if (currentPage == CountryPage)
                {
                    RefreshReward();
                }
            }
        }

        if (ThisWorldReward == null)
        {
            if (WorldRankManager.Instance.MarkGetWorldReward)
            {
                ThisWorldReward = WorldRankManager.Instance.RewardWorldList;
                if (currentPage == WorldPage)
                {
                    RefreshReward();
                }
            }
        }

    }

    /// <summary>
    /// Clears this page's cached values so CheckDataRefresh treats the fetched data as new, sends
    /// all three requests, then waits frame by frame for all four country flags.
    /// </summary>
    private IEnumerator WaitLoadCountryDataComponentUI()
    {
        CountryObj = null;
        LastCountryDBObj = null;
        ThisCountryReward = null;

        WorldRankManager.Instance.GetThisWeekCountryRank();
        WorldRankManager.Instance.GetLastWeekCountryRank();
        WorldRankManager.Instance.GetCountryReward();

        while (!(WorldRankManager.Instance.MarkGetThisWeekCountryRankData && WorldRankManager.Instance.MarkGetLastWeekCountryRankData1 && WorldRankManager.Instance.MarkGetLastWeekCountryRankData2 && WorldRankManager.Instance.MarkGetCountryReward))
        {
            yield return null;
        }

        CheckDataRefresh();
    }

    /// <summary>
    /// World counterpart of the country loader, waiting on the world flags.
    /// </summary>
    private IEnumerator WaitLoadWorldDataComponentUI()
    {
         WorldDBObj = null;
         LastWorldDBObj = null;
         ThisWorldReward = null;

        WorldRankManager.Instance.GetThisWeekWorldRank();
        WorldRankManager.Instance.GetLastWeekWorldRank();
        WorldRankManager.Instance.GetWorldReward();

        while (!(WorldRankManager.Instance.MarkGetThisWeekWorldRankData && WorldRankManager.Instance.MarkGetLastWeekWorldRankData1 && WorldRankManager.Instance.MarkGetLastWeekWorldRankData2 && WorldRankManager.Instance.MarkGetWorldReward))
        {
            yield return null;
        }

        CheckDataRefresh();
    }

    /// <summary>
    /// Fills the three slots from the right. A box shows gold, diamond and box, with gold hidden if
    /// coins are zero; cash alone shows gold and diamond in slots 2 and 3; coins alone show gold in
    /// slot 3. Example: coins 500 only shows "x500" in slot 3.
    /// </summary>
    private void SetRewardShow(AssetStruct assets)
    {
        if (assets.box != 0)
        {
            LastWeekMyRewards[0].SetActive(assets.coins != 0);
            LastWeekMyRewards[1].SetActive(true);
            LastWeekMyRewards[2].SetActive(true);
            LastWeekMyReward1Spr.spriteName = "BtnGold";
            LastWeekMyReward2Spr.spriteName = "BtnDiamond";
            LastWeekMyReward3Spr.spriteName = "BtnBox";
            LastWeekMyReward1Label.text = "x" + assets.coins.ToString();
            LastWeekMyReward2Label.text = "x" + assets.cash.ToString();
            LastWeekMyReward3Label.text = "x" + assets.box.ToString();
        }
        else if (assets.cash != 0)
        {
            LastWeekMyRewards[0].SetActive(false);
            LastWeekMyRewards[1].SetActive(assets.coins != 0);
            LastWeekMyRewards[2].SetActive(true);
            LastWeekMyReward2Spr.spriteName = "BtnGold";
            LastWeekMyReward3Spr.spriteName = "BtnDiamond";
            LastWeekMyReward2Label.text = "x" + assets.coins.ToString();
            LastWeekMyReward3Label.text = "x" + assets.cash.ToString();
        }
        else if (assets.coins != 0)
        {
            LastWeekMyRewards[0].SetActive(false);
            LastWeekMyRewards[1].SetActive(false);
            LastWeekMyRewards[2].SetActive(true);
            LastWeekMyReward3Spr.spriteName = "BtnGold";
            LastWeekMyReward3Label.text = "x" + assets.coins.ToString();
        }
    }

    /// <summary>
    /// count down timer
    /// </summary>
    private void SetShowTimer()
    {
        // Splits the remaining time into digits. Example: 1 day 13:05:09 shows 1, 1, 3, 0, 5, 0,
        // 9.
        this.counterDown[0].text = WorldRankManager.Instance.RemainingTime().Days.ToString();
        this.counterDown[1].text = (WorldRankManager.Instance.RemainingTime().Hours / 10).ToString();
        this.counterDown[2].text = (WorldRankManager.Instance.RemainingTime().Hours % 10).ToString();
        this.counterDown[3].text = (WorldRankManager.Instance.RemainingTime().Minutes / 10).ToString();
        this.counterDown[4].text = (WorldRankManager.Instance.RemainingTime().Minutes % 10).ToString();
        this.counterDown[5].text = (WorldRankManager.Instance.RemainingTime().Seconds / 10).ToString();
        this.counterDown[6].text = (WorldRankManager.Instance.RemainingTime().Seconds % 10).ToString();
    }

    /// <summary>
    /// Opens the shop and switches it to its gold tab; the cash handler below opens the diamond
    /// tab.
    /// </summary>
    public void OnPressCoinsHandler()
    {
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
    }

    public void OnPressCashHandler()
    {
        UIManager.Instance.CreateUI("ShopUI");
        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
    }

    /// <summary>
    /// Writes the coin and diamond totals in comma-grouped form; Show calls it with the player's
    /// current assets.
    /// </summary>
    public void Refresh(long coins, int cash)
    {
        GoldLabel.text = MathHelper.Instance.Get888Comma888FormatString(coins);
        DiamondLabel.text = MathHelper.Instance.Get888Comma888FormatString(cash);
    }
}
