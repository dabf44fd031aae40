/*
 * Builds the player profile popup, showing a role's head, level, contest statistics and equipped
 * cue, and offering to buy that cue. There are two ways in. InitRoleData feeds a local RoleData
 * through InitCurrRoleData. InitRankRoleInfo fills the same labels from a ranking-list
 * DatabaseObject and remembers that object so late icon downloads can be matched to it. Both paths
 * end in InitCues, which loads the cue's configuration into cueData, and OnPressBuyCueshandler
 * reads that field later, so a cue must be shown before the buy button is pressed. Show and hide1
 * hide and restore the ranking list's effect object while the popup is open.
 */
using PlayerIOClient;
using System;
using UnityEngine;
using UnityEngine.SceneManagement;

public class PopupRoleInfo: PopUpMenuBaseUI
{
	/// <summary>
	/// The Buy cue button
	/// </summary>
	public UISprite buybtn;
	public GameObject CoinsIcon;

	/// <summary>
	/// The role level graph LV Sprite
	/// </summary>
	public UISprite LevelSpr;
	/// <summary>
	/// The Current experience
	/// </summary>
	public UILabel CurrNum;
	/// <summary>
	/// Not read or written by any method shown here.
	/// </summary>
	int progress;
	/// <summary>
	/// The Highest experience
	/// </summary>
	public UILabel MaxNum;
	
	public UILabel BuyCueLable;
	public BoxCollider BuyCuesBtn;

	/// <summary>
	/// The role head icon
	/// </summary>
	public UITexture HeadIcon;
	/// <summary>
	/// The Vip character Icon
	/// </summary>
	public UISprite VipIcon;
	/// <summary>
	/// The Role level
	/// </summary>
	public UILabel Level;
	/// <summary>
	/// The Role icon background
	/// </summary>
	public UISprite LevelBG;
	/// <summary>
	/// The Role name
	/// </summary>
	public UILabel Rolename;
	/// <summary>
	/// The Role level progress bar
	/// </summary>
	public UIProgressBar progressbar;
	public UILabel progressBarValue;

	/// <summary>
	/// The Overall Total Winning
	/// </summary>
	public UILabel TotalWinning;
	/// <summary>
	/// The Games (Won to total Played)
	/// </summary>
	public UILabel GamesWon;
	/// <summary>
	/// The percentages of winning.
	/// </summary>
	public UILabel WinPercentate;
	/// <summary>
	/// The max Chain Game Win
	/// </summary>
	public UILabel WinStreak;
	/// <summary>
	/// Balls Potted
	/// </summary>
	public UILabel BallsPotted;

	/// <summary>
	/// role Country Icon
	/// </summary>
	public UITexture CountryTexture;

	//CueShow
	public UILabel CuesName;//cuesName
	public UITexture CuesIcon;
	public UILabel CuesForcePoint;
	public UILabel CuesAimPoint;
	public UILabel CuesSpinPoint;
	public UILabel CuesTimePoint;
	public UILabel CuesTracePoint;
	public Transform FreeAndLine;//Control Free and Line
	public GameObject Free;
	public GameObject Line;
	public UISprite CuesAni1;//CuesIcon action 1
	public UISprite CuesAni2;//CuesIcon action 2
	public UISpriteAnimation CuesSprAni1;
	public UISpriteAnimation CuesSprAni2;
	public UIAtlas Atlas1;
	public UIAtlas Atlas2;
	/// <summary>
	/// Set by SetCuesEffectShow and read by SetCuesEffect to build sprite names, so
	/// SetCuesEffectShow must run first.
	/// </summary>
	private CueConfigure cueConfigure;
	/// <summary>
	/// Set by InitCues and used by the buy handler to choose the price branch and the cue ID to
	/// purchase.
	/// </summary>
	private CueConfigure cueData;
	
	/// <summary>
	/// These addition fields are filled through ref arguments by InitTealent from a
	/// PlayerTechAssets.
	/// </summary>
	private float forceAddition = 0f;
	private float aimAddition = 0f;
	private float traceAddition = 0f;
	private float spinAddition = 0f;
	private float timesAddition = 0f;
	private float expAddition = 0f;
	private float chipAddition = 0f;
	/// <summary>
	/// Holds the DatabaseObject last passed to InitRankRoleInfo. RefreshCountryIcon and
	/// RefreshHeadIcon compare against it and ignore textures meant for another entry. It stays
	/// null on the InitRoleData path.
	/// </summary>
	private DatabaseObject rankRoleInfoDatabaseObject = null;
	public override void Show()
	{
		// Resets the buy button to its enabled look. InitCues switches it to gray when the cue is
		// owned or the scene is not GameStart.
		buybtn.spriteName = "220x84_Green";
		UIName = "PopupRoleInfo";
		base.Show();
		// Hides the ranking list's effect while this popup is shown. hide1 turns it back on.
		if(UIManager.Instance.ContainsUI("PopUpRankingListUI"))
		{
			NGUITools.SetActive((UIManager.Instance.GetUI("PopUpRankingListUI")as PopUpRankingListUI).effet,false);
		}
	}

	//init curr data
	public void InitRoleData(string serverId)
	{	
		// Uses the local player's cached data when the ID is their own, and the last fetched
		// network role otherwise. Achievements are requested from the server in both cases.
		if(serverId == PlayerDataManager.Instance.currRoledata.serverID)
		{
			InitCurrRoleData(PlayerDataManager.Instance.currRoledata);
		}
		else
		{
			InitCurrRoleData(PlayerDataManager.Instance.netWorkRoledata);
		}
		PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqOthersAchievements(serverId));
	}

	private void Destroy()
	{
		// Before destroying, an open OpenBoxUI is given this popup's panel depth so it takes over
		// the same layer.
		if(UIManager.Instance.ContainsUI("PopupRoleInfo"))
		{
			//如果打开宝箱，1, 影响交互，更改背景。
			if(UIManager.Instance.ContainsUI("OpenBoxUI"))
			{
				(UIManager.Instance.GetUI("OpenBoxUI")as OpenBoxUI).GetComponent<UIPanel>().depth
					=(UIManager.Instance.GetUI("PopupRoleInfo")as PopupRoleInfo).GetComponent<UIPanel>().depth;
			}
			UIManager.Instance.DestroyUI("PopupRoleInfo");
		}
	}
	public void hide1()
	{
		HideOut.PlayForward();
		if(UIManager.Instance.ContainsUI("PopUpRankingListUI"))
		{		
			NGUITools.SetActive((UIManager.Instance.GetUI("PopUpRankingListUI")as PopUpRankingListUI).effet,true);
		}
	}
	//init player're own data
	public void InitCurrRoleData(RoleData data)
	{
		//HeadIcon
		HeadIcon.mainTexture=data.userIcon;
		//Exp and Level
		if(data.serverID==PlayerDataManager.Instance.currRoledata.serverID)
		{
			// Only the local player's experience is known here, so the bar is shown only for them.
			NGUITools.SetActive(progressbar.gameObject,true);
			NGUITools.SetActive(progressBarValue.gameObject,true);
			// Progress is measured within the current level. For example, if Exp is 150,
			// GetExpByLevel(Level-1) is 100 and GetExpByLevel(Level) is 300, the value is 50/200 =
			// 0.25 and the label reads "50/200".
			progressbar.value=(float)(data.userbase.Exp-MathHelper.Instance.GetExpByLevel(data.userbase.Level-1))/(float)(MathHelper.Instance.GetExpByLevel(data.userbase.Level)-MathHelper.Instance.GetExpByLevel(data.userbase.Level-1));
			progressBarValue.text=(data.userbase.Exp-MathHelper.Instance.GetExpByLevel(data.userbase.Level-1)).ToString()+"/"+(MathHelper.Instance.GetExpByLevel(data.userbase.Level)-MathHelper.Instance.GetExpByLevel(data.userbase.Level-1));
		}
		else
		{
			NGUITools.SetActive(progressbar.gameObject,false);
			NGUITools.SetActive(progressBarValue.gameObject,false);
		}
		Level.text=data.userbase.Level.ToString();
		//NickName
		Rolename.text=data.userbase.NickName;
		//TotalWinning
		TotalWinning.text = MathHelper.Instance.Get888Comma888FormatString(data.playerContestAssets.TotalWinnings);
		// Places the coin icon to the left of the winnings label, using the label's x scaled by
		// screenRationToNormal minus its current width minus 30, so the icon follows the width of
		// the formatted number.
		CoinsIcon.transform.localPosition=new Vector3(TotalWinning.transform.localPosition.x*UIManager.screenRationToNormal-TotalWinning.width-30,CoinsIcon.transform.localPosition.y,0);

		//WinStage
		GamesWon.text = data.playerContestAssets.WinGames+" of "+data.playerContestAssets.TotalGames;
		// Returns "0%" early when there are no games, which also avoids dividing by zero.
		if(data.playerContestAssets.TotalGames==0 || data.playerContestAssets.WinGames==0)
		{
			WinPercentate.text="0%";
		}else
		{
			// Truncates rather than rounds, and pads to two digits. For example, 3 of 8 gives
			// 37.5, shown as "37%", and 1 of 20 gives "05%".
			WinPercentate.text=((int)((float)data.playerContestAssets.WinGames/(float)data.playerContestAssets.TotalGames * 100)).ToString("00")+"%";
		}
		WinStreak.text = data.playerContestAssets.WinStreak.ToString();
		BallsPotted.text = data.playerContestAssets.BallsPotted.ToString();
		//cuesshow
		InitCues(data.userbase.UsingCue);
		// When there is no country icon, the previous texture stays in place.
		if(data.userbase.countryIcon!=null)
		{
			CountryTexture.mainTexture=data.userbase.countryIcon;
		}
	}
	
	private void InitCues(int cueID)
	{
		cueData=JsonManager.Instance.findCueByID (cueID);
		// The cue's localized name is used as a format string, with language entry 46 as its
		// argument.
		CuesName.text=string.Format(JsonManager.Instance.languageConfigure[cueData.Name],
		                            JsonManager.Instance.languageConfigure[46]);
		// Scales the name label's x only while it still equals -706. After one scaling by a ratio
		// other than 1 the test fails, so repeated InitCues calls do not compound the scale.
		if(this.CuesName.transform.localPosition.x == (float)-706)
		{
			CuesName.transform.localPosition = new Vector3(CuesName.transform.localPosition.x * UIManager.screenRationToNormal,
			                                               this.CuesName.transform.localPosition.y ,0);
		}
		// Positions the Free/Line group 50 units past the right end of the cue name, based on the
		// name's current width.
		FreeAndLine.transform.localPosition=new Vector3(CuesName.transform.localPosition.x*UIManager.screenRationToNormal+CuesName.width+50,FreeAndLine.transform.localPosition.y,0);
		
		// Cue textures are looked up in Resources by the numeric cue ID.
		CuesIcon.mainTexture = Resources.Load<Texture2D> ("Texture/Cues/"+cueID);
		CuesForcePoint.text=JsonManager.Instance.GetAttributeStr(cueData.Force);
		CuesAimPoint.text = JsonManager.Instance.GetAttributeStr(cueData.Aim);
		CuesSpinPoint.text = JsonManager.Instance.GetAttributeStr(cueData.Spin);
		CuesTimePoint.text = JsonManager.Instance.GetAttributeStr(cueData.Time);
		CuesTracePoint.text = JsonManager.Instance.GetAttributeStr(cueData.Trace);
		//set Level sprite
		LevelSpr.spriteName=MathHelper.Instance.GetCuesLevel(cueID);
		SetCuesEffectShow(cueID);
		
		// White cues show only Free. Blue and Purple cues show both Free and Line. Any other color
		// hides both.
		if(cueData.Color==cuesquality.White)
		{
			Free.SetActive(true);
			Line.SetActive(false);
		}
		else if(cueData.Color==cuesquality.Blue || cueData.Color==cuesquality.Purple)
		{
			Free.SetActive(true);
			Line.SetActive(true);
		}
		else
		{
			Free.SetActive(false);
			Line.SetActive(false);
		}
		//show Buy Cue button
		if(NewTimeLimitCue.Instance.MarkICanUseThisCue(cueData.ID))
		{
			BuyCuesBtn.enabled=false;
			BuyCueLable.text=JsonManager.Instance.languageConfigure[779];//已拥有
			buybtn.spriteName = "220x84_gray";
		}
		else
		{
			BuyCueLable.text=JsonManager.Instance.languageConfigure[53];//购买
		}
		// Outside the GameStart scene the buy button is always disabled, whatever the ownership
		// state.
		if(SceneManager.GetActiveScene().name != "GameStart")
		{
			BuyCuesBtn.enabled=false;
			buybtn.spriteName = "220x84_gray";
		}
	}
	private void InitTealent(PlayerTechAssets techAssets)
	{
		// Fills the seven addition fields in place through ref arguments.
		MathHelper.Instance.CalculateTechAddition(techAssets,ref forceAddition,ref aimAddition,ref traceAddition,ref spinAddition,ref timesAddition,ref expAddition,ref chipAddition);
	}
	//btn
	public void OnPressChangeCuesHandler()
	{
		UIManager.Instance.CreateUI("GameSceneToCuesUI");
	}
	/// <summary>
	/// Picks a purchase path from the cue's pricing. Half-price time-limited cues come first, then
	/// coin-only cues, then cash-only cues. Any other pricing opens OpenBoxUI and destroys this
	/// popup. Each path either shows a not-enough-funds dialog that leads to the shop, or a
	/// confirmation whose OK sends the purchase and hides this popup.
	/// </summary>
	public void OnPressBuyCueshandler()
	{
        if (NewTimeLimitCue.Instance.IsHalfPriseCue(cueData.ID))
        {
            // Compares half the cash price with the player's cash. The confirmation shows the full
            // and halved prices with a fixed "50%".
            if (cueData.CostCash / 2 > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
            {
                WarnningStruct wStrut = new WarnningStruct(JsonManager.Instance.languageConfigure[421], JsonManager.Instance.languageConfigure[245],
                    delegate ()
                    {
                        UIManager.Instance.CreateUI("ShopUI");
                        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressDiamondHandler();
                        UIManager.Instance.Hide("WarnningUI");
                        UIManager.Instance.Hide("ShopCuesUI");
                    }, delegate()
                    {
                        UIManager.Instance.Hide("WarnningUI");
                    }, warningType.ChangeDialog);
                WarnningUI.AddWarnning(wStrut);
            }
            else
            {
                WarnningStruct wStruct = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[546], cueData.CostCash.ToString(), (cueData.CostCash / 2).ToString(), "50%"),
                  delegate ()
                  {
                      AudioManager.Instance.PlaySound(place.p_000014);
                      // Half-price purchases go through NewTimeLimitCue rather than ReqBuyCue.
                      NewTimeLimitCue.Instance.OnPressBuyBtn(cueData.ID);
                      UIManager.Instance.Hide("WarnningUI");
                      hide1();
                  }, delegate ()
                  {
                      UIManager.Instance.Hide("WarnningUI");
                  }, warningType.ChangeDialog);
                WarnningUI.AddWarnning(wStruct);
            }
        }
        else if (cueData.CostCash == 0 && cueData.CostCoins > 0)
        {
            // Applies the shop discount and rounds to the nearest whole coin. For example, 999
            // coins at a 0.25 discount gives 749.25 + 0.5 = 749.75, which becomes 749.
            int discountCash = (int)(cueData.CostCoins * (1 - ShopCuesUI.discount) + 0.5f);
            if (discountCash > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins)
            {
                WarnningStruct wStrut = new WarnningStruct(JsonManager.Instance.languageConfigure[420], JsonManager.Instance.languageConfigure[522],
                    delegate()
                    {
                        UIManager.Instance.CreateUI("ShopUI");
                        // Runs after ShopUI is created, so an open OpenBoxUI can take this popup's
                        // depth before the popup is removed.
                        Destroy();
                        (UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
                        UIManager.Instance.Hide("WarnningUI");
                        UIManager.Instance.Hide("ShopCuesUI");
                    },delegate()
                    {
                        UIManager.Instance.Hide("WarnningUI");
                    },warningType.ChangeDialog);
                WarnningUI.AddWarnning(wStrut);
            }
            else
            {
                string str;
                // With no discount, the plain price message is shown. Otherwise the message shows
                // the original and discounted prices, and the percentage is (1 - discount) * 100,
                // for example 0.2 gives "80%".
                if (ShopCuesUI.discount <= 0)
                {
                    str = string.Format(JsonManager.Instance.languageConfigure[592], cueData.CostCoins.ToString());
                }
                else
                {
                    str = string.Format(JsonManager.Instance.languageConfigure[546], cueData.CostCoins.ToString(), discountCash, (1 - ShopCuesUI.discount) * 100 + "%");
                }
                WarnningStruct wStruct = new WarnningStruct(string.Empty, str,delegate()
                {
                    AudioManager.Instance.PlaySound(place.p_000011);
                    PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue(cueData.ID);
                    UIManager.Instance.Hide("WarnningUI");
                    hide1();
                }, delegate()
                {
                    UIManager.Instance.Hide("WarnningUI");
                },warningType.ChangeDialog);
                WarnningUI.AddWarnning(wStruct);
            }
        }
        else if (cueData.CostCash > 0 && cueData.CostCoins == 0)
        {
            // A cash-only cue is checked against the player's cash at full price, with no discount
            // applied.
            if (cueData.CostCash > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
            {
                WarnningStruct wStrut = new WarnningStruct(JsonManager.Instance.languageConfigure[421], JsonManager.Instance.languageConfigure[245],
                    delegate()
                    {
                        UIManager.Instance.CreateUI("ShopUI");
                        Destroy();
                        (UIManager.Instance.GetUI("ShopUI")as ShopUI).OnPressDiamondHandler();
                        UIManager.Instance.Hide("WarnningUI");
                        UIManager.Instance.Hide("ShopCuesUI");
                    },delegate()
                    {
                        UIManager.Instance.Hide("WarnningUI");
                    },warningType.ChangeDialog);
                WarnningUI.AddWarnning(wStrut);
            }
            else
            {
                WarnningStruct wStruct = new WarnningStruct(string.Empty, string.Format(JsonManager.Instance.languageConfigure[545], cueData.CostCash),delegate
                  {
                      AudioManager.Instance.PlaySound(place.p_000014);
                      PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBuyCue(cueData.ID);
                      UIManager.Instance.Hide("WarnningUI");
                      hide1();
                  }, delegate()
                  {
                      UIManager.Instance.Hide("WarnningUI");
                  },warningType.ChangeDialog);
                WarnningUI.AddWarnning(wStruct);
            }
        }
        else
        {
            UIManager.Instance.CreateUI("OpenBoxUI");
            Destroy();
        }
    }
    /// <summary>
    /// set Cues Animation  show
    /// </summary>
    public void SetCuesEffectShow(int cueid)
	{
		// Loads the configuration into cueConfigure, which SetCuesEffect reads to build its sprite
		// names.
		cueConfigure =JsonManager.Instance.findCueByID (cueid);
		// Purple is tested first, so a purple cue whose ID is between 201 and 207 gets Atlas1 and
		// height 49.
		if(cueConfigure.Color==cuesquality.Purple)
		{
			SetCuesEffect(Atlas1);
			CuesIcon.height=49;
		}
		else if(cueConfigure.ID>200 && cueConfigure.ID<208)
		{
			SetCuesEffect(Atlas2);
			CuesIcon.height=69;
		}
		else
		{
			CuesIcon.height=49;
			NGUITools.SetActive(CuesAni1.gameObject,false);
			NGUITools.SetActive(CuesAni2.gameObject,false);
			NGUITools.SetActive(CuesSprAni1.gameObject,false);
			NGUITools.SetActive(CuesSprAni2.gameObject,false);
		}
	}
	/// <summary>
	/// Enables both static sprites and both animations, and points them at the given atlas. For cue
	/// 205 the sprites are "205_001" and "205_100", and the animation prefixes are "205_0" and
	/// "205_1".
	/// </summary>
	private void SetCuesEffect(UIAtlas atlas)
	{
		NGUITools.SetActive(CuesAni1.gameObject,true);
		NGUITools.SetActive(CuesAni2.gameObject,true);
		NGUITools.SetActive(CuesSprAni1.gameObject,true);
		NGUITools.SetActive(CuesSprAni2.gameObject,true);

		CuesAni1.atlas=atlas;
		CuesAni2.atlas=atlas;
		CuesAni1.spriteName=cueConfigure.ID+"_001";
		CuesAni2.spriteName=cueConfigure.ID+"_100";
		CuesSprAni1.namePrefix=cueConfigure.ID+"_0";
		CuesSprAni2.namePrefix=cueConfigure.ID+"_1";
	}
	/// <summary>
	/// Refreshs the cues texture.
	/// Update the selected Cue model
	/// </summary>
	/// <param name="cueId">Cue identifier.</param>
	public void RefreshCuesTexture(int cueId)
	{
		InitCues(cueId);
	}
	/// <summary>
	/// NetRole Country icon
	/// </summary>
	/// <param name="obj">Obj.</param>
	/// <param name="tex">Tex.</param>
	public void RefreshCountryIcon(DatabaseObject obj, Texture2D tex)
	{
		// The `!=` test drops textures that arrive for a ranking entry other than the one
		// currently shown.
		if(rankRoleInfoDatabaseObject!=obj)
            return;
		CountryTexture.mainTexture=tex;
	}
	/// <summary>
	/// NetRole head icon
	/// </summary>
	/// <param name="obj">Obj.</param>
	/// <param name="tex">Tex.</param>
	public void RefreshHeadIcon(DatabaseObject obj, Texture2D tex)
	{
		if(rankRoleInfoDatabaseObject!=obj)
            return;
		HeadIcon.mainTexture=tex;
	}
	/// <summary>
	/// Fills the popup from a ranking-list record. The experience bar is always hidden on this
	/// path. Head and country textures come from the ranking list's Icons cache, keyed by the
	/// record's IconUrl and Country strings. VIP, level and name are set only when the record
	/// contains those fields, so missing fields keep their previous values.
	/// </summary>
	public void InitRankRoleInfo(DatabaseObject DBObj, PlayerContestAssets playerContes, PlayerTechAssets playerTech)
	{
		rankRoleInfoDatabaseObject = DBObj;

		NGUITools.SetActive(progressbar.gameObject,false);
		NGUITools.SetActive(progressBarValue.gameObject,false);

		if (DBObj != null)
		{
			if (UIManager.Instance.ContainsUI("PopUpRankingListUI"))
			{
				PopUpRankingListUI rankUI = UIManager.Instance.GetUI("PopUpRankingListUI") as PopUpRankingListUI;
				if (DBObj.Contains("IconUrl") && rankUI.Icons.ContainsKey(DBObj["IconUrl"] as string))
				{
					HeadIcon.mainTexture = rankUI.Icons[DBObj["IconUrl"] as string];
				}
				if (DBObj.Contains("Country") && rankUI.Icons.ContainsKey(DBObj["Country"] as string))
				{
					CountryTexture.mainTexture = rankUI.Icons[DBObj["Country"] as string];
				}
			}

			if (DBObj.Contains("Vip"))
			{
				// The VIP sprite name is "vip" followed by the level that GetVipLevel derives from
				// the stored Vip value.
				VipIcon.spriteName = "vip" + MathHelper.Instance.GetVipLevel(DBObj.GetUInt("Vip"));
			}
			if (DBObj.Contains("Level"))
			{
				Level.text = DBObj.GetInt("Level").ToString();
			}
			if (DBObj.Contains("NickName"))
			{
				Rolename.text = DBObj["NickName"] as string;
			}
		}
		
		//Overall Total Winning
		TotalWinning.text = MathHelper.Instance.Get888Comma888FormatString(playerContes.TotalWinnings);
		CoinsIcon.transform.localPosition=new Vector3(TotalWinning.transform.localPosition.x*UIManager.screenRationToNormal-TotalWinning.width-30,CoinsIcon.transform.localPosition.y,0);
		//WinStage
		GamesWon.text =playerContes.WinGames+" of "+playerContes.TotalGames;
		if(playerContes.TotalGames==0 || playerContes.WinGames==0)
		{
			WinPercentate.text="0%";
		}else
		{
			WinPercentate.text=((int)((float)playerContes.WinGames/(float)playerContes.TotalGames * 100)).ToString("00")+"%";
		}
		WinStreak.text = playerContes.WinStreak.ToString();
		BallsPotted.text = playerContes.BallsPotted.ToString();
		// For the local player, the locally cached UsingCue is used instead of the record's value.
		if(DBObj.Key!=PlayerDataManager.Instance.currRoledata.serverID)
			InitCues(DBObj.GetInt("UsingCue"));
		else
			InitCues(PlayerDataManager.Instance.currRoledata.userbase.UsingCue);
		InitTealent(playerTech);
		PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqOthersAchievements(DBObj.Key));
		// Sets the panel depth from the base class's Counts plus 11.
		this.GetComponent<UIPanel>().depth=Counts+11;
	}
	
}
