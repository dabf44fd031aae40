/*
 * Shows last week's ranking reward for either the world or the country board, and sends the claim
 * request. Show fills last week's winnings from whichever of the two stored week slots matches the
 * previous week number, checking slot 2 first. InitData stores the reward, the rank and the board,
 * sets the claim button from the week already claimed, and lays out the reward icons. Claiming
 * queues coin and cash fly-in effects, then asks the server for the reward tied to last week's
 * number.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class RankGetRewardUI : BaseUI
{
	public UISprite btnbg;
	public UIButton btn;
	public UILabel currlastweeklabel;
	public UILabel lastweekresult;
	public UILabel claimbtn;
	public UILabel rewardd;
	public UILabel title;
	public UITexture countryTexture;
	public GameObject WorldShow;
	public GameObject countryShow;
	public UILabel CoinsLabel;
	public UILabel CashLabel;
	public GameObject mask;
	public TweenPosition ss;

	public GameObject reWa1;

	public GameObject reWa2;
	public GameObject reWa3;
	public UISprite reward1;
	public UISprite reward2;
	public UISprite reward3;
	public UILabel Rank;
	public UILabel reW1;
	public UILabel reW2;
	public UILabel reW3;
	
	/// <summary>
	/// Zero-based rank, or -1 when the player is not ranked.
	/// </summary>
	private int myrank;
	private AssetStruct assets;
	/// <summary>
	/// True means the world board, which is sent as reward type 0. False means the country board,
	/// which is sent as type 1.
	/// </summary>
	private bool WorldOrCountry;
	public override void Show  ()
	{	
		// The previous week's number, matching the week used by the reward request.
		int weeknumber = WorldRankManager.Instance.GetThisWeekNumber() - 1;
		if(PlayerDataManager.Instance.currRoledata.userbase.Week2 == weeknumber && PlayerDataManager.Instance.currRoledata.userbase.Winnings2 > 0)
		{
			lastweekresult.text = PlayerDataManager.Instance.currRoledata.userbase.Winnings2.ToString();
		}
		else
		{
			// Slot 1 is used only when slot 2 does not match. If neither matches, the label keeps
			// its existing text.
			if(PlayerDataManager.Instance.currRoledata.userbase.Week1 == weeknumber && PlayerDataManager.Instance.currRoledata.userbase.Winnings1 > 0)
			{
				lastweekresult.text = PlayerDataManager.Instance.currRoledata.userbase.Winnings1.ToString();
			}
		}
		currlastweeklabel.text=JsonManager.Instance.languageConfigure [731]+":";
		rewardd.text=JsonManager.Instance.languageConfigure [732];//jiangli
		title.text=JsonManager.Instance.languageConfigure [726];//shangzhoujiangli
		// Both reward groups start hidden. InitData reveals one only when the matching
		// WorldRankManager flag is set.
		NGUITools.SetActive(countryShow,false);
		NGUITools.SetActive(WorldShow,false);
		Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins,PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
		NGUITools.SetActive(mask,true);
		ss.PlayForward();
		base.Show();
	}

	public override void Hide  ()
	{
		// Hides the mask and reverses the entry tween instead of calling base.Show's counterpart.
		NGUITools.SetActive(mask,false);
		ss.PlayReverse();
	}
	public void OnPressGetReWardBtn()
	{
		// Coins and cash are queued as separate fly-in effects, both starting from the reW2 slot's
		// transform.
		if(assets.coins>0)
		{
			GoldAndDiamondData gd = new GoldAndDiamondData("PopUpRankingListUI",assets.coins,0,reWa2.transform);
			GoldAndDiamongManager.Instance.Add(gd);
		}
		if(assets.cash>0)
		{
			GoldAndDiamondData gd = new GoldAndDiamondData("PopUpRankingListUI",0,assets.cash,reWa2.transform);
			GoldAndDiamongManager.Instance.Add(gd);
		}
		if(WorldOrCountry)
		{
			PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqRankReward(myrank,WorldRankManager.Instance.GetThisWeekNumber()-1,0);
		}
		else
		{
			PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqRankReward(myrank,WorldRankManager.Instance.GetThisWeekNumber()-1,1);
		}
		// Grays and disables the button at once, so a second press cannot send another request.
		btnbg.spriteName = "220x84_gray";
		btn.enabled=false;
	}
	public void InitData(AssetStruct assets1,bool WorldOrCountry1,int myrank1)
	{
		assets=assets1;
		myrank = myrank1;
		if(myrank1==-1)
		{
			Rank.text=JsonManager.Instance.languageConfigure[727];//weishangbang
		}
		else
		{
			// Adds 1 to the zero-based rank for display, so 4 shows as "5th".
			Rank.text=(myrank1+1).ToString()+"th";//dib
		}
		WorldOrCountry=WorldOrCountry1;
		//show world
		if(WorldOrCountry1)
		{
			// The button can be claimed while GotWeek differs from the current week number.
			// Otherwise it stays gray.
			if(PlayerDataManager.Instance.currRoledata.userbase.GotWeek!=WorldRankManager.Instance.GetThisWeekNumber())
			{
				claimbtn.text=JsonManager.Instance.languageConfigure [443];
				btnbg.spriteName = "220x84_Yellow";
				btn.enabled=true;
			}else
			{
				btnbg.spriteName = "220x84_gray";
				btn.enabled=false;
				claimbtn.text=JsonManager.Instance.languageConfigure [442];
			}
			if(WorldRankManager.Instance.MarkGetWorldReward)
			{
				SetRewardShow(assets1);
				NGUITools.SetActive(countryShow,false);
				NGUITools.SetActive(WorldShow,true);
			}
		}
		else
		{

			// The country board is checked against its own GotCountryWeek in the same way.
			if(PlayerDataManager.Instance.currRoledata.userbase.GotCountryWeek!=WorldRankManager.Instance.GetThisWeekNumber())
			{
				btnbg.spriteName = "220x84_Yellow";
				btn.enabled=true;
				claimbtn.text=JsonManager.Instance.languageConfigure [443];
			}else
			{
				btnbg.spriteName = "220x84_gray";
				btn.enabled=false;
				claimbtn.text=JsonManager.Instance.languageConfigure [442];
			}
			if(WorldRankManager.Instance.MarkGetCountryReward)
			{
				SetRewardShow(assets1);
				NGUITools.SetActive(countryShow,true);
				if(PlayerDataManager.Instance.currRoledata.userbase.countryIcon!=null)
				{
					countryTexture.mainTexture=PlayerDataManager.Instance.currRoledata.userbase.countryIcon;
				}
				NGUITools.SetActive(WorldShow,false);
			}
			
		}
	}
	private void Refresh(long coins,int cash)
	{
		CoinsLabel.text=MathHelper.Instance.Get888Comma888FormatString(coins);
		CashLabel.text=MathHelper.Instance.Get888Comma888FormatString(cash);
		
	}
	private void SetRewardShow(AssetStruct assets1)
	{
		
		// Chooses the layout from the reward contents. Coins plus cash use slots 1 and 3. Coins
		// alone use the centre slot. With no coins, the centre slot shows cash when box is 0, and
		// a box in slot 1 with cash in slot 3 otherwise.
		if(assets1.coins>0)
		{
			if(assets1.cash>0)
			{
				NGUITools.SetActive(reWa1,true);
				NGUITools.SetActive(reWa2,false);
				NGUITools.SetActive(reWa3,true);
				reward1.spriteName="BtnGold";
				reW1.text="x"+assets1.coins.ToString();
				reward3.spriteName="BtnDiamond";
				reW3.text="x"+assets1.cash.ToString();
			}
			else
			{
				NGUITools.SetActive(reWa1,false);
				NGUITools.SetActive(reWa2,true);
				NGUITools.SetActive(reWa3,false);
				reward2.spriteName="BtnGold";
				reW2.text="x"+assets1.coins.ToString();
			}
		}
		else if(assets1.box==0)
		{
			NGUITools.SetActive(reWa1,false);
			NGUITools.SetActive(reWa2,true);
			NGUITools.SetActive(reWa3,false);
			reward2.spriteName="BtnDiamond";
			reW2.text="x"+assets1.cash.ToString();
		}
		else
		{
			NGUITools.SetActive(reWa1,true);
			NGUITools.SetActive(reWa2,false);
			NGUITools.SetActive(reWa3,true);
			reward1.spriteName="BtnBox";
			reW1.text="x"+assets1.box.ToString();
			reward3.spriteName="BtnDiamond";
			reW3.text="x"+assets1.cash.ToString();
		}
	}
	/// <summary>
	/// Re-reads the player's current coins and cash into the two balance labels.
	/// </summary>
	public void refreshcoinsandcash()
	{
		Refresh(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins,PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash);
	}
}
