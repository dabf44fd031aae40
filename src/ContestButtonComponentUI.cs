/*
 * Shows one single-player match room as a two-faced card in a horizontally scrolled list, and lets
 * the player enter that room. InitRoomInfo chooses the room config list for the current game type
 * and fills every label, so it must run before Enter or EnterRoom use roomUIInfos and myIndex. A
 * press calls Enter only when the card is already centred. Enter checks the player's level and
 * coins, then either joins the room or shows a warning that offers the shop or a cash-for-coins
 * swap. Update runs the flip between the two faces started by the help button.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class ContestButtonComponentUI : BaseUI
{
	/// <summary>
	/// The two card faces. Start shows the first and hides the second, and Rotate reads only the
	/// first two entries.
	/// </summary>
	public Transform[] Trans;

	public UIButton EnterButton;

	public UIButton InfoButton;

	public string roomType;

	public UITexture uiBG;

	public UILabel ringtitlelabel;

	public UIProgressBar progressbar;

	public UILabel ringnum;

	public UILabel prizeValue;

	public UILabel prizelabel;

	public UILabel playersOnlineLabel;

	public UILabel entryeffLabel;

	public UILabel rulesLabel;

	public UILabel desLabel;

	public UITexture backTexture;

	public GameObject haveChanceForBox;

	public GameObject entryFeeNode;

	public GameObject GameFeeNode;

	public GameObject RulesObj;

	public GameObject Line1;

	public GameObject Line2;

	public GameObject Line3;

	public GameObject UnklockObj;

	public UILabel UnlockLevel;

	public UITexture UnlockBG;

	public UILabel gameFeeLabel;

	public GameObject halfObj;

	public GameObject FreeObj;

	public UILabel FreeLabel;

	/// <summary>
	/// Loop index shared by Rotate's loops; count is the number of frames elapsed in the current
	/// flip.
	/// </summary>
	private int i;

	private int count;

	private bool IsRotating;

	private List<RingConfigure> ringConfigure;

	private List<SingleRoomUIInfoConfigure> roomUIInfos;

	public int myIndex;

	public Transform GameFeeTrans;

	public GameObject MaskGameObject;

	public UISprite Willcup;

	public UIButton[] MaskBtn;

	public UITexture[] MaskTexture;

	private void Start()
	{
		NGUITools.SetActive(Trans[0].gameObject, true);
		NGUITools.SetActive(Trans[1].gameObject, false);
	}

	/// <summary>
	/// posX is the card's horizontal offset in the scroll view's parent space, so the scale depends
	/// on distance, not direction. For example, at logicWidth equal to defaultWidth and a distance
	/// of 1500, the scale is 1 - 0 - 0.5 = 0.5. Wider screens shrink every card by a further (ratio
	/// - 1) / 3.
	/// </summary>
	public void SetScale(float posX)
	{
		if (posX < 0f)
		{
			posX = 0f - posX;
		}
		posX = 1f - (UIManager.Instance.logicWidth / UIManager.defaultWidth - 1f) / 3f - posX / 3000f;
		// Below 0.1 the card keeps whatever scale it last had.
		if (posX < 0.1f)
		{
			return;
		}
		base.transform.localScale = new Vector3(posX, posX, 1f);
	}

	private void Update()
	{
		Rotate();
	}

	/// <summary>
	/// Turns both faces 6 degrees per frame for 30 frames, which is 180 degrees in all. The faces
	/// swap at frame 15, when the card is edge-on at 90 degrees.
	/// </summary>
	public void Rotate()
	{
		if (IsRotating)
		{
			for (i = 0; i < 2; i++)
			{
				Trans[i].Rotate(new Vector3(0f, 6f, 0f));
			}
			count++;
			if (count == 15)
			{
				for (i = 0; i < 2; i++)
				{
					NGUITools.SetActive(Trans[i].gameObject, !NGUITools.GetActive(Trans[i].gameObject));
				}
			}
			if (count == 30)
			{
				IsRotating = false;
				count = 0;
				// When the flip ends, the counter is reset and the list's scroll view is moved one
				// unit left.
				UIScrollView scrollView = (UIManager.Instance.GetUI("MainSingleMatch3DUI") as MainSingleMatch3DUI).ScrollView;
				scrollView.MoveRelative(Vector3.left);
			}
		}
	}

	/// <summary>
	/// Pressing again during a flip only sets the flag again; count keeps running, so the flip is
	/// not restarted.
	/// </summary>
	public void OnPressHelpHandler()
	{
		IsRotating = true;
	}

	public void OnPressEnterHandler()
	{
		// The first tap on a card that is not centred only centres it; a tap on the centred card
		// enters the room.
		UICenterOnChild centerOnChild = (UIManager.Instance.GetUI("MainSingleMatch3DUI") as MainSingleMatch3DUI).CenterOnChild;
		if (centerOnChild.centeredObject == base.gameObject)
		{
			Enter();
		}
		else
		{
			centerOnChild.CenterOn(base.transform);
		}
		// Event state 32768 yields one analytics event on the first press after it is set, and it
		// is cleared on every press.
		if (Eventmanager.Instance.OnState(32768L))
		{
			AnalyticsManager.Instance.CustomEvent("number", "back_playanother", "all", 1L);
		}
		Eventmanager.Instance.RemoveState(32768L);
	}

	public void OnPressGameFeeButtonHandler()
	{
	}

	private void Enter()
	{
		// A player below the room's level is turned away silently, matching the lock overlay that
		// InitRoomInfo shows.
		if (PlayerDataManager.Instance.currRoledata.userbase.Level < roomUIInfos[myIndex].Level)
		{
			return;
		}
		// Set before the coin check, so the index is also stored when a warning is shown instead
		// of entering.
		NewGameManager.Instance.SingleRoomIndex = myIndex;
		if (PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins >= roomUIInfos[myIndex].Entryfee)
		{
			EnterRoom(NewGameManager.Instance.SingleRoomIndex);
			if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
			{
				AnalyticsManager.Instance.CustomEvent("number", "click_play9ball", "all", 1L);
			}
			return;
		}
		string roomType = roomUIInfos[myIndex].RoomType;
		// These two room types cannot be paid for with cash, so a shortfall offers only the shop.
		if (roomType == "ESingle0" || roomType == "SSingle0")
		{
			WarnningStruct args = new WarnningStruct(JsonManager.Instance.languageConfigure[420], JsonManager.Instance.languageConfigure[522], 
			delegate
			{
				UIManager.Instance.CreateUI("ShopUI");
				(UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
				UIManager.Instance.Hide("WarnningUI");
			}, delegate
			{
				UIManager.Instance.Hide("WarnningUI");
			}, 1, 0);
			WarnningUI.AddWarnning(args);
			return;
		}
		// Cash converts at 100 coins each and rounds up. For example, a fee of 1050 with 800 coins
		// gives coinsNeeded 250, and 250 / 100 = 2 plus 1 for the remainder of 50, so cashNeeded
		// is 3.
		long coinsNeeded = roomUIInfos[myIndex].Entryfee - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins;
		int cashNeeded = (int)((roomUIInfos[myIndex].Entryfee - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins) / 100);
		Debug.Log(coinsNeeded + "  " + cashNeeded);
		if ((int)(roomUIInfos[myIndex].Entryfee - PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins) % 100 != 0)
		{
			cashNeeded++;
		}
		if (cashNeeded > PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash)
		{
			WarnningStruct args2 = new WarnningStruct(JsonManager.Instance.languageConfigure[420], JsonManager.Instance.languageConfigure[522], 
			delegate
			{
				UIManager.Instance.CreateUI("ShopUI");
				(UIManager.Instance.GetUI("ShopUI") as ShopUI).OnPressGoldHandler();
				UIManager.Instance.Hide("WarnningUI");
			}, delegate
			{
				UIManager.Instance.Hide("WarnningUI");
			}, 1, 0);
			WarnningUI.AddWarnning(args2);
			return;
		}
		WarnningStruct args3 = new WarnningStruct(JsonManager.Instance.languageConfigure[801], string.Format(JsonManager.Instance.languageConfigure[778], cashNeeded, coinsNeeded), 
		delegate
		{
			// The request carries the index of the UseCashData entry just appended, so it points
			// at that record in the shared list.
			UIManager.Instance.GoldAndDiamondChange.Add(new UseCashData(coinsNeeded, cashNeeded, "MainSingleMatch3DUI"));
			PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqUseCash(coinsNeeded, cashNeeded, UIManager.Instance.GoldAndDiamondChange.Count - 1);
			UIManager.Instance.Hide("WarnningUI");
		}, delegate
		{
			UIManager.Instance.Hide("WarnningUI");
		}, 1, 0);
		WarnningUI.AddWarnning(args3);
	}

	public void InitRoomInfo(int index)
	{
		// For any other game type roomUIInfos keeps its previous value.
		if (DataManager.Instance.GameType == GameType.SingleOnline8Ball)
		{
			roomUIInfos = JsonManager.Instance.singleRoomConfigure8Ball;
		}
		else if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker)
		{
			roomUIInfos = JsonManager.Instance.singleRoomConfigureSnooker;
		}
		else if (DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
		{
			roomUIInfos = JsonManager.Instance.singleRoomConfigure9Ball;
		}
		myIndex = index;
		if (!roomUIInfos[index].Chest)
		{
			haveChanceForBox.SetActive(false);
		}
		else
		{
			haveChanceForBox.SetActive(true);
		}
		// The back face and the unlock overlay use the same room background texture as the front.
		uiBG.mainTexture = Resources.Load<Texture2D>("Texture/Lever/" + roomUIInfos[myIndex].UIBg);
		UnlockBG.mainTexture = uiBG.mainTexture;
		Willcup.spriteName = roomUIInfos[myIndex].WillcupID.ToString();
		backTexture.mainTexture = Resources.Load<Texture2D>("Texture/Lever/" + roomUIInfos[myIndex].UIBg);
		roomType = roomUIInfos[myIndex].RoomType;
		if (roomType == "ESingle0" || roomType == "SSingle0")
		{
			entryeffLabel.text = JsonManager.Instance.languageConfigure[680] + MathHelper.Instance.Get888Comma888FormatString(roomUIInfos[myIndex].Entryfee);
		}
		else
		{
			entryeffLabel.text = JsonManager.Instance.languageConfigure[74] + MathHelper.Instance.Get888Comma888FormatString(roomUIInfos[myIndex].Entryfee);
		}
		// Descriptions 365 and 366 are format strings that take language entry 712 as their
		// argument.
		if (roomUIInfos[myIndex].Des == 365 || roomUIInfos[myIndex].Des == 366)
		{
			desLabel.text = string.Format(JsonManager.Instance.languageConfigure[roomUIInfos[myIndex].Des], JsonManager.Instance.languageConfigure[712]);
		}
		else
		{
			desLabel.text = JsonManager.Instance.languageConfigure[roomUIInfos[myIndex].Des];
		}
		rulesLabel.text = JsonManager.Instance.languageConfigure[roomUIInfos[myIndex].RulesType];
		NGUITools.SetActive(haveChanceForBox, roomUIInfos[index].Chest);
		// The shown fee is 5% scaled by the activity's GameFee; for example, a GameFee of 0.5
		// shows "2.5%".
		gameFeeLabel.text = (5f * DataManager.Instance.SpecialActivityConf.GameFee).ToString("F1") + "%";
		// The displayed prize is twice the entry fee; for example, a fee of 1000 shows 2,000.
		long prize = roomUIInfos[myIndex].Entryfee * 2;
		if (Mathf.Abs(DataManager.Instance.SpecialActivityConf.GameFee - 1f) < MathHelper.Instance.Eps)
		{
			NGUITools.SetActive(halfObj, false);
		}
		TechnologyConfigure proper = JsonManager.Instance.technologyConfigure[6];
		int techLevel = MathHelper.Instance.CalculateTechLevel(proper, PlayerDataManager.Instance.currRoledata.playerTechAssets.Coins);
		// At tech level 9 or above, the fee label is replaced by a "0%!" free tag; otherwise
		// halfObj shows whenever GameFee is not exactly 1.
		if (techLevel >= 9)
		{
			NGUITools.SetActive(halfObj, false);
			NGUITools.SetActive(gameFeeLabel.gameObject, false);
			NGUITools.SetActive(FreeObj, true);
			NGUITools.SetActive(FreeLabel.gameObject, true);
			FreeLabel.text = "0%!";
		}
		else
		{
			if (DataManager.Instance.SpecialActivityConf.GameFee != 1f)
			{
				NGUITools.SetActive(halfObj, true);
			}
			else
			{
				NGUITools.SetActive(halfObj, false);
			}
			NGUITools.SetActive(FreeLabel.gameObject, false);
			NGUITools.SetActive(FreeObj, false);
		}
		prizeValue.text = JsonManager.Instance.languageConfigure[72] + " : ";
		prizelabel.text = MathHelper.Instance.Get888Comma888FormatString(prize).ToString();
		// These two room types show "2x" in place of a prize amount.
		if (roomType.Equals("ESingle0") || roomType.Equals("SSingle0"))
		{
			prizeValue.text = "2x";
			prizelabel.text = string.Empty;
		}
		if (PlayerDataManager.Instance.currRoledata.userbase.Level >= roomUIInfos[myIndex].Level)
		{
			NGUITools.SetActive(UnklockObj, false);
		}
		else
		{
			NGUITools.SetActive(UnklockObj, true);
			UnlockLevel.text = string.Format(JsonManager.Instance.languageConfigure[520], roomUIInfos[myIndex].Level);
		}
		NGUITools.SetActive(MaskGameObject, false);
	}

	/// <summary>
	/// The parameter hides the field of the same name. The choice is saved per server under the key
	/// serverID + "SelectRoom".
	/// </summary>
	public void EnterRoom(int myIndex)
	{
		PlayerPrefs.SetInt(PlayerDataManager.Instance.currRoledata.serverID + "SelectRoom", myIndex);
		// The room number is the text from character 7 on, so "ESingle3" gives 3. Non-numeric text
		// makes int.Parse throw before any UI is hidden.
		ClientServer.Instance.RoomID = int.Parse(roomUIInfos[myIndex].RoomType.Substring(7));
		SnookerClientServer.Instance.RoomID = ClientServer.Instance.RoomID;
		SideClientServer.Instance.RoomID = ClientServer.Instance.RoomID;
		UIManager.Instance.Hide("MainLeftBottomUI");
		UIManager.Instance.Hide("MainRightTopUI");
		UIManager.Instance.Hide("MainLeftTopUI");
		UIManager.Instance.Hide("MainRightBottomUI");
		(UIManager.Instance.GetUI("MainSingleMatch3DUI") as MainSingleMatch3DUI).visted = false;
		UIManager.Instance.Hide("MainSingleMatch3DUI");
		UIManager.Instance.CreateUI("RoleMatchingUI");
		if (UIManager.Instance.ContainsUI("MainBG"))
		{
			(UIManager.Instance.GetUI("MainBG") as MainBG).ShowMatchingBG(false);
		}
		AnalyticsManager.Instance.LogScreen("ClickToMatch");
		// Battle counts 1 to 9 each log their own event, and count 1 also adds state 8 and logs
		// follow-ups depending on states 9, 11 and 13. Other counts log nothing here.
		if (Eventmanager.Instance.BattleCount == 1)
		{
			Eventmanager.Instance.AddState(8L);
			if (Eventmanager.Instance.OnState(9L))
			{
				AnalyticsManager.Instance.CustomEvent("number", "play2nd", "firstin", 1L);
				FacebookHandler.Instance.AlikeLog("play2nd");
			}
			if (Eventmanager.Instance.OnState(11L))
			{
				AnalyticsManager.Instance.CustomEvent("gameresult", "win1st_play2nd", "firstin", 1L);
			}
			if (Eventmanager.Instance.OnState(13L))
			{
				AnalyticsManager.Instance.CustomEvent("gameresult", "lose1st_play2nd", "firstin", 1L);
			}
		}
		if (Eventmanager.Instance.BattleCount == 2)
		{
			FacebookHandler.Instance.AlikeLog("play3rd");
		}
		if (Eventmanager.Instance.BattleCount == 3)
		{
			FacebookHandler.Instance.AlikeLog("play4th");
		}
		if (Eventmanager.Instance.BattleCount == 4)
		{
			FacebookHandler.Instance.AlikeLog("play5th");
		}
		if (Eventmanager.Instance.BattleCount == 5)
		{
			FacebookHandler.Instance.AlikeLog("play6th");
		}
		if (Eventmanager.Instance.BattleCount == 6)
		{
			FacebookHandler.Instance.AlikeLog("play7th");
		}
		if (Eventmanager.Instance.BattleCount == 7)
		{
			FacebookHandler.Instance.AlikeLog("play8th");
		}
		if (Eventmanager.Instance.BattleCount == 8)
		{
			FacebookHandler.Instance.AlikeLog("play9th");
		}
		if (Eventmanager.Instance.BattleCount == 9)
		{
			FacebookHandler.Instance.AlikeLog("play10th");
		}
	}
}
