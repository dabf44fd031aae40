/*
 * Drives the match's top bar: both players' avatars, names, levels, flags, turn timers, chat
 * bubbles, scores and the icons of the balls each side still has to pot. Show fills everything
 * once from PlayerDataManager's own and opponent role data and branches on
 * DataManager.Instance.GameType, which also steers SetScoreShow, RefreshBallsShow and the click
 * handlers. Update runs each frame outside offline modes, hiding chat bubbles once ChatDeltaTime
 * has passed since ShowChatMessage stamped LastMyChatTime or LastEneChatTime, and redrawing the
 * timer strips for whichever side DataManager.Instance.IsMyTurn names. Show also writes the static
 * level-experience fields, which this class itself never reads.
 */
using UnityEngine;
using PlayerIOClient;

/// <summary>
/// 顶部头像信息
/// </summary>
public class GameSceneTopPlayerInfoUI : BaseUI
{
    /// <summary>
    /// Seconds a chat bubble stays up; Update hides a bubble once Time.time minus its stamp exceeds
    /// this, so with 2 a bubble shown at t=30 disappears on the first frame after t=32.
    /// </summary>
    public float ChatDeltaTime = 2;
    /// <summary>
    /// Reference time for the timer strips; any value at or below zero means unset, and Update
    /// replaces it with the current Time.time on the first frame it draws a strip.
    /// </summary>
    public float LastTime = -1;

    /// <summary>
    /// Own-side ball icons, filled from slot 0 by RefreshBallsShow; the 8-ball branch walks slots
    /// up to index 6, so this array needs at least seven entries.
    /// </summary>
    public UISprite[] MyBallsSprs;

    /// <summary>
    /// Opponent-side ball icons, used the same way as MyBallsSprs and under the same seven-slot
    /// minimum.
    /// </summary>
    public UISprite[] EneBallsSprs;

    public UISprite CostSpr;

    public UISprite MyLevelSpr;
    public UISprite EneLevelSpr;

    public UILabel MyNameLabel;
    public UILabel EneNameLabel;

    /// <summary>
    /// 8ball模式分数
    /// </summary>
    public UILabel Score_8Ball;

    /// <summary>
    /// snooker模式分数
    /// </summary>
    public UILabel Score_Snooker;


    /// <summary>
    /// 连局分数
    /// </summary>
    public UILabel Score_AllInRound;

    public GameObject LogoIcon;

    public UILabel MyLevelLabel;
    public UILabel EneLevelLabel;

    public UILabel MyTimeLeftLabel;
    public UILabel EneTimeLeftLabel;

    public UITexture MyIconTex;
    public UITexture EneIconTex;

    public UISprite MyTimeStrip;
    public UISprite MyTimeStripBG;

    public UISprite EneTimeStrip;
    public UISprite EneTimeStripBG;

    public GameObject MyChatNode;
    public GameObject EneChatNode;

    public UITexture MyCountry;
    public UITexture EneCountry;

    public UILabel MyChatLabel;
    public UILabel EneChatLabel;

    public float LastMyChatTime = 0.0f;
    public float LastEneChatTime = 0.0f;

    public UISprite MyChatSpr;
    public UISprite EneChatSpr;

	// Use this for initialization
	void Start () {
        
	}
	
    public override void Show()
    {
        // The icon arrives through a callback, so the avatar texture is set whenever loading
        // finishes, possibly after Show has returned.
        PlayerDataManager.Instance.currRoledata.LoadIcon(PlayerDataManager.Instance.currRoledata.userbase.IconUrl, delegate(Texture2D icon)
        {
            MyIconTex.mainTexture = icon;
        }, 5);

        // The tutorial has no opponent: its avatar, name and level are hidden and its timer strip
        // is emptied instead of loading a network icon.
        if (DataManager.Instance.GameType == GameType.TutorialMode)
        { 
            NGUITools.SetActive(EneIconTex.gameObject, false);
            NGUITools.SetActive(EneNameLabel.gameObject, false);
            NGUITools.SetActive(EneLevelLabel.gameObject, false);
            EneTimeStrip.fillAmount = 0f;
        }
        else
        {
            PlayerDataManager.Instance.netWorkRoledata.LoadIcon(PlayerDataManager.Instance.netWorkRoledata.userbase.IconUrl, delegate(Texture2D icon)
            {
                EneIconTex.mainTexture = icon;
            }, 5);
        }

        SetScoreShow();
                
        // Both chat bubbles start hidden; only ShowChatMessage turns them on.
        NGUITools.SetActive(MyChatNode, false);
        NGUITools.SetActive(EneChatNode, false);

        ///connect round
        Score_Snooker.transform.localPosition = new Vector3(0, 40, 0);
        // Score_Snooker has just been put back at y 40, so each Show starts from the default
        // layout; only online modes can show the running round score.
        if (DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
        {
            // Reads the stored room-type string for this server ID; when it is non-empty and its
            // character at index 7 is '0', the round score starts at 0:0 and the snooker score
            // moves down to y 22 to make room. Any non-empty value must be at least eight
            // characters long for this index.
            if (!string.IsNullOrEmpty(PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType")) && PlayerPrefs.GetString(PlayerDataManager.Instance.currRoledata.serverID + "RoomType")[7] == '0')
            {
                //show whole score
                NGUITools.SetActive(Score_AllInRound.gameObject, true);
                Score_AllInRound.text = "0:0";
                Score_Snooker.transform.localPosition = new Vector3(0, 22, 0);
            }
            else
            {
                NGUITools.SetActive(Score_AllInRound.gameObject, false);
            }
        }
        else
        {
            NGUITools.SetActive(Score_AllInRound.gameObject, false);
        }

        // Offline, the shared role data itself is overwritten, so the name and level read below,
        // and the experience figures computed from Level, use "Player" and level 1.
        if (DataManager.Instance.LoginState == LoginType.Offline)
        {
            PlayerDataManager.Instance.currRoledata.userbase.NickName = "Player";
            PlayerDataManager.Instance.currRoledata.userbase.Level = 1;
        }
        // Offline modes hide both timer strips; Update returns early for these modes, so nothing
        // turns them back on there.
        if ((DataManager.Instance.GameType == GameType.Offline8Ball) || (DataManager.Instance.GameType == GameType.OfflineSnooker) || (DataManager.Instance.GameType == GameType.OffLineSidePocket))
        {
            MyTimeStrip.gameObject.SetActive(false);
            EneTimeStrip.gameObject.SetActive(false);
        }
        MyNameLabel.text = PlayerDataManager.Instance.currRoledata.userbase.NickName;
        MyLevelLabel.text = PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
        EneNameLabel.text = PlayerDataManager.Instance.netWorkRoledata.userbase.NickName;
        EneLevelLabel.text = PlayerDataManager.Instance.netWorkRoledata.userbase.Level.ToString();
        MyTimeLeftLabel.text = string.Empty;
        EneTimeLeftLabel.text = string.Empty;

        // All ball icons start hidden; RefreshBallsShow turns on the ones that apply.
        for (int i = 0; i < MyBallsSprs.Length; i++)
        {
            NGUITools.SetActive(MyBallsSprs[i].gameObject, false);
        }
        for (int i = 0; i < EneBallsSprs.Length; i++)
        {
            NGUITools.SetActive(EneBallsSprs[i].gameObject, false);
        }

        // Experience earned inside the current level: total Exp minus the threshold of the level
        // below. Say GetExpByLevel gives 100 for level 2 and 250 for level 3; a level-3 player
        // with 180 Exp gets 80.
        CurrLevelExp = PlayerDataManager.Instance.currRoledata.userbase.Exp - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1);
        // Width of the current level in experience; with the same figures 250 - 100 = 150, so the
        // player stands at 80 of 150.
        CurrLevelTotalExp = MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level) - MathHelper.Instance.GetExpByLevel(PlayerDataManager.Instance.currRoledata.userbase.Level - 1);

        RefreshMyCountry();
        RefreshEneCountry();

        // Kept static with the experience fields so they can be read without a reference to this
        // UI.
        CurrRoleLevel = PlayerDataManager.Instance.currRoledata.userbase.Level;

        // Dims the side whose turn it is not; see SetUIBgShow.
        SetUIBgShow();

        base.Show();
    }

    /// <summary>
    /// Picks the score widget by game type: online 8-ball and side pocket show the 8-ball label
    /// with the prize, the snooker modes show Score_Snooker reset to "0 : 0", and offline 8-ball
    /// and side pocket show neither. LogoIcon is hidden in every branch, CoinsIcon in all but the
    /// online 8-ball and side-pocket one, and any other game type, such as the tutorial, leaves all
    /// these widgets as they were.
    /// </summary>
    public void SetScoreShow()
    {
        if (DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
        {
            SetPrizeShow();
            NGUITools.SetActive(Score_8Ball.gameObject, true);
            NGUITools.SetActive(Score_Snooker.gameObject, false);
            NGUITools.SetActive(LogoIcon, false);
        }
        else if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker)
        {
            Score_Snooker.text = "0 : 0";
            NGUITools.SetActive(Score_8Ball.gameObject, false);
            NGUITools.SetActive(Score_Snooker.gameObject, true);
            NGUITools.SetActive(CoinsIcon.gameObject, false);
            NGUITools.SetActive(LogoIcon, false);
        }
        else if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OffLineSidePocket)
        {
            NGUITools.SetActive(CoinsIcon.gameObject, false);
            NGUITools.SetActive(Score_8Ball.gameObject, false);
            NGUITools.SetActive(Score_Snooker.gameObject, false);
            NGUITools.SetActive(LogoIcon, false);
        }
        else if (DataManager.Instance.GameType == GameType.OfflineSnooker)
        {
            Score_Snooker.text = "0 : 0";
            NGUITools.SetActive(Score_8Ball.gameObject, false);
            NGUITools.SetActive(Score_Snooker.gameObject, true);
            NGUITools.SetActive(CoinsIcon.gameObject, false);
            NGUITools.SetActive(LogoIcon, false);
        }
    }

    /// <summary>
    /// Copies the player's flag only when one is present; with a null countryIcon the texture
    /// already on MyCountry stays.
    /// </summary>
    public void RefreshMyCountry()
    {
        if (PlayerDataManager.Instance.currRoledata.userbase.countryIcon != null)
            MyCountry.mainTexture = PlayerDataManager.Instance.currRoledata.userbase.countryIcon;
    }

    /// <summary>
    /// Same rule as RefreshMyCountry, for the opponent's flag.
    /// </summary>
    public void RefreshEneCountry()
    {
        if (PlayerDataManager.Instance.netWorkRoledata.userbase.countryIcon != null)
            EneCountry.mainTexture = PlayerDataManager.Instance.netWorkRoledata.userbase.countryIcon;
    }

    /// <summary>
    /// 设置奖金显示
    /// </summary>
    public void SetPrizeShow()
    {
        long prize = 0;
        // The prize is twice RoleMatchingUI.EntryFee, so an entry fee of 500 gives 1000 before
        // MathHelper formats it for the label.
        prize = RoleMatchingUI.EntryFee * 2;
        Score_8Ball.text = MathHelper.Instance.Get888Comma888FormatString(prize);
    }

    /// <summary>
    /// Side-pocket view: both rows show a single icon named after TargetBall's number, so
    /// TargetBall 5 puts sprite "5" in slot 0 of each row; the other slots are left as they are.
    /// </summary>
    private void RefreshBallsShowForSide()
    {
        NGUITools.SetActive(MyBallsSprs[0].gameObject, true);
        MyBallsSprs[0].spriteName = NewGameManager.Instance.TargetBall.ToString();
        NGUITools.SetActive(EneBallsSprs[0].gameObject, true);
        EneBallsSprs[0].spriteName = NewGameManager.Instance.TargetBall.ToString();
    }

    /// <summary>
    /// Rebuilds the ball rows from the table state in NewGameManager. 8-ball modes split the
    /// remaining balls between the two rows, snooker modes show only the next target on the side
    /// whose turn it is, and side-pocket modes defer to RefreshBallsShowForSide.
    /// </summary>
    public void RefreshBallsShow()
    {
        int countMy = 0, countEne = 0;
        if (DataManager.Instance.GameType == GameType.SingleOnline8Ball || DataManager.Instance.GameType == GameType.Offline8Ball)
        {
            // With TargetBall 0 the else branch below hides every slot of both rows instead.
            if (NewGameManager.Instance.TargetBall != 0)
            {
                // Entry 0 of AllBallsList is skipped, and balls already out are not shown.
                for (int i = 1; i < NewGameManager.Instance.m_kTableController.AllBallsList.Count; ++i)
                {
                    if (!NewGameManager.Instance.m_kTableController.AllBallsList[i].ballIsOut)
                    {
                        // The sign of TargetBall picks the own group: (ID - 8) * TargetBall is
                        // positive for IDs above 8 when TargetBall is positive and for IDs below 8
                        // when it is negative. With TargetBall 1, ball 12 gives 4 and goes to this
                        // player, ball 3 gives -5 and goes to the opponent. Ball 8 gives 0 and is
                        // kept out of both rows by the next check.
                        if ((NewGameManager.Instance.m_kTableController.AllBallsList[i].ID - 8) * NewGameManager.Instance.TargetBall > 0)
                        {
                            NGUITools.SetActive(MyBallsSprs[countMy].gameObject, true);
                            MyBallsSprs[countMy++].spriteName = NewGameManager.Instance.m_kTableController.AllBallsList[i].ID.ToString();
                        }
                        else if (NewGameManager.Instance.m_kTableController.AllBallsList[i].ID != 8)
                        {
                            NGUITools.SetActive(EneBallsSprs[countEne].gameObject, true);
                            EneBallsSprs[countEne++].spriteName = NewGameManager.Instance.m_kTableController.AllBallsList[i].ID.ToString();
                        }
                    }
                }

                // A row with none of its group left has its first slot renamed "8"; its active
                // state is not changed here, so it shows only if that slot was already active.
                if (countMy == 0)
                    MyBallsSprs[countMy++].spriteName = "8";
                if (countEne == 0)
                    EneBallsSprs[countEne++].spriteName = "8";
                // Hides every slot past the last one filled, up to index 6.
                while (countMy < 7)
                {
                    NGUITools.SetActive(MyBallsSprs[countMy++].gameObject, false);
                }
                while (countEne < 7)
                {
                    NGUITools.SetActive(EneBallsSprs[countEne++].gameObject, false);
                }
            }
            else
            {
                while (countMy < 7)
                {
                    NGUITools.SetActive(MyBallsSprs[countMy++].gameObject, false);
                }
                while (countEne < 7)
                {
                    NGUITools.SetActive(EneBallsSprs[countEne++].gameObject, false);
                }
            }
        }
        else if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker)
        {
            // Only the side whose turn it is gets icons; the other row is cleared.
            if (DataManager.Instance.IsMyTurn)
            {
                SetEneBallsSprs();
                // TargetBall 1 means a red is on: one generic red icon "S0" is shown if any of
                // entries 1 to 15 is still on the table.
                if (NewGameManager.Instance.TargetBall == 1)
                {
                    SetMyBallsSprs();
                    for (int i = 1; i < 16; ++i)
                    {
                        if (!NewGameManager.Instance.m_kTableController.AllBallsList[i].ballIsOut)
                        {
                            NGUITools.SetActive(MyBallsSprs[countMy].gameObject, true);
                            MyBallsSprs[countMy++].spriteName = "S0";
                            break;
                        }
                    }
                }
                else if (NewGameManager.Instance.TargetBall == 0)
                {
                    // TargetBall 0 lists entries 16 onward, each under its own ID, without
                    // clearing the row or checking ballIsOut first.
                    for (int i = 16; i < NewGameManager.Instance.m_kTableController.AllBallsList.Count; ++i)
                    {
                        NGUITools.SetActive(MyBallsSprs[countMy].gameObject, true);
                        MyBallsSprs[countMy++].spriteName = NewGameManager.Instance.m_kTableController.AllBallsList[i].ID.ToString();
                    }
                }
                else
                {
                    SetMyBallsSprs();
                    NGUITools.SetActive(MyBallsSprs[countMy].gameObject, true);
                    // Any other TargetBall picks entry TargetBall + 14: TargetBall 2 shows entry
                    // 16, TargetBall 7 shows entry 21.
                    MyBallsSprs[countMy++].spriteName = NewGameManager.Instance.m_kTableController.AllBallsList[NewGameManager.Instance.TargetBall + 14].ID.ToString();
                }
            }
            else
            {
                // Mirror of the branch above with the rows swapped: the own row is cleared and the
                // opponent's row gets the target.
                SetMyBallsSprs();
                if (NewGameManager.Instance.TargetBall == 1)
                {
                    SetEneBallsSprs();
                    for (int i = 1; i < 16; ++i)
                    {
                        if (!NewGameManager.Instance.m_kTableController.AllBallsList[i].ballIsOut)
                        {
                            NGUITools.SetActive(EneBallsSprs[countEne].gameObject, true);
                            EneBallsSprs[countEne++].spriteName = "S0";
                            break;
                        }
                    }
                }
                else if (NewGameManager.Instance.TargetBall == 0)
                {
                    for (int i = 16; i < NewGameManager.Instance.m_kTableController.AllBallsList.Count; ++i)
                    {
                        NGUITools.SetActive(EneBallsSprs[countEne].gameObject, true);
                        EneBallsSprs[countEne++].spriteName = NewGameManager.Instance.m_kTableController.AllBallsList[i].ID.ToString();
                    }
                }
                else
                {
                    SetEneBallsSprs();
                    NGUITools.SetActive(EneBallsSprs[countEne].gameObject, true);
                    EneBallsSprs[countEne++].spriteName = NewGameManager.Instance.m_kTableController.AllBallsList[NewGameManager.Instance.TargetBall + 14].ID.ToString();
                }
            }

        }
        else if(DataManager.Instance.GameType == GameType.OffLineSidePocket || DataManager.Instance.GameType == GameType.SingleOnLineSidePocket)
        {
            RefreshBallsShowForSide();
        }
    }

    /// <summary>
    /// Hides every opponent ball icon.
    /// </summary>
    private void SetEneBallsSprs()
    {
        for (int i = 0; i < EneBallsSprs.Length; i++)
        {
            NGUITools.SetActive(EneBallsSprs[i].gameObject, false);
        }
    }

    /// <summary>
    /// Hides every own ball icon.
    /// </summary>
    private void SetMyBallsSprs()
    {
        for (int i = 0; i < MyBallsSprs.Length; i++)
        {
            NGUITools.SetActive(MyBallsSprs[i].gameObject, false);
        }
    }

    /// <summary>
    /// Per-frame refresh for online games and the tutorial; offline 8-ball, snooker and side pocket
    /// return at once, so their chat bubbles and timer strips are never touched here.
    /// </summary>
    private void Update()
    {
        if ((DataManager.Instance.GameType == GameType.Offline8Ball) || (DataManager.Instance.GameType == GameType.OfflineSnooker) || (DataManager.Instance.GameType == GameType.OffLineSidePocket))
        {
            return;
        }
        if (Time.time - LastMyChatTime > ChatDeltaTime && NGUITools.GetActive(MyChatNode))
        {
            NGUITools.SetActive(MyChatNode, false);
        }
        if (Time.time - LastEneChatTime > ChatDeltaTime && NGUITools.GetActive(EneChatNode))
        {
            NGUITools.SetActive(EneChatNode, false);
        }

        // The active side's strip shrinks while the waiting side's strip is drawn full with an
        // empty sprite name; the two backgrounds swap between bg1 and bg2 to mark whose turn it
        // is.
        if (DataManager.Instance.IsMyTurn)
        {
			// The tutorial keeps the countdown text empty but still draws the strip.
			if ((DataManager.Instance.GameType == GameType.Offline8Ball) || (DataManager.Instance.GameType == GameType.OfflineSnooker) 
                || (DataManager.Instance.GameType == GameType.TutorialMode) || (DataManager.Instance.GameType == GameType.OffLineSidePocket))
            {
                MyTimeLeftLabel.text = string.Empty;
            }
            else
            {
                MyTimeLeftLabel.text = ((int)DataManager.Instance.LeftTime).ToString();
            }

            if (LastTime <= 0)
            {
                LastTime = Time.time;
            }

			// Fill is time left over time left plus time elapsed since LastTime. If LastTime was
			// set at t=100 and it is now t=110 with LeftTime 20, the fill is 20 / (20 + 10), about
			// 0.67.
			float value = DataManager.Instance.LeftTime / (DataManager.Instance.LeftTime + (Time.time - LastTime));

            MyTimeStrip.fillAmount = value;
            EneTimeStrip.fillAmount = (float)(1.0);
            EneTimeLeftLabel.text = string.Empty;
            MyTimeStripBG.spriteName = "bg1";
            EneTimeStripBG.spriteName = "bg2";
            // Switches to the "time2" sprite in the last ten seconds, but exactly zero falls back
            // to "time1".
            if (DataManager.Instance.LeftTime <= 10 && DataManager.Instance.LeftTime != 0)
            {
                MyTimeStrip.spriteName = "time2";
            }
            else
            {
                MyTimeStrip.spriteName = "time1";
            }
            EneTimeStrip.spriteName = string.Empty;
        }
        else
        {
            // Opponent's turn: the same steps with the two sides swapped.
            MyTimeStrip.spriteName = string.Empty;
            MyTimeLeftLabel.text = string.Empty;
            if ((DataManager.Instance.GameType == GameType.Offline8Ball) || (DataManager.Instance.GameType == GameType.OfflineSnooker) 
                || (DataManager.Instance.GameType == GameType.TutorialMode) || (DataManager.Instance.GameType == GameType.OffLineSidePocket))
            {
                EneTimeLeftLabel.text = string.Empty;
            }
            else
            {
                EneTimeLeftLabel.text = ((int)DataManager.Instance.LeftTime).ToString();
            }

            if (LastTime <= 0)
            {
                LastTime = Time.time;
            }

			float value = DataManager.Instance.LeftTime / (DataManager.Instance.LeftTime + (Time.time - LastTime));
            EneTimeStrip.fillAmount = value;
            MyTimeStrip.fillAmount = (float)(1.0);

            if (DataManager.Instance.LeftTime <= 10 && DataManager.Instance.LeftTime != 0)
            {
                EneTimeStrip.spriteName = "time2";
            }
            else
            {
                EneTimeStrip.spriteName = "time1";
            }
            MyTimeStripBG.spriteName = "bg2";
            EneTimeStripBG.spriteName = "bg1";
        }
    }
    
    /// <summary>
    /// Opens the player's info popup outside offline modes. A Loading UI covers the wait while
    /// contest assets load for the own server ID; the callback removes it, then creates
    /// PopupRoleInfo and initialises it with that ID. CreateUI must run before GetUI, which the
    /// cast relies on.
    /// </summary>
    public void OnPressPlayerInfoHandler()
    {
        if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket)
        {
            return;
        }
        //open info window
        UIManager.Instance.CreateUI("Loading");
        PlayerDataManager.Instance.currRoledata.playerContestAssets.Load(PlayerDataManager.Instance.currRoledata.serverID,
            delegate()
            {
                UIManager.Instance.DestroyUI("Loading");
                UIManager.Instance.CreateUI("PopupRoleInfo");

                (UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo).InitRoleData(PlayerDataManager.Instance.currRoledata.serverID);
            });
    }

    public void OnPressEnemyInfoHandler()
    {
        if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket)
        {
            return;
        }
        // Against the AI the popup opens at once with the opponent's server ID, with no asset load
        // or Loading screen; otherwise the opponent's assets are loaded first in the same way as
        // OnPressPlayerInfoHandler.
        if (NewGameManager.Instance.PlayWithAI)
        {
            UIManager.Instance.CreateUI("PopupRoleInfo");
            (UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo).InitRoleData(PlayerDataManager.Instance.netWorkRoledata.serverID);
        }
        else
        {
            if (DataManager.Instance.GameType == GameType.Offline8Ball || DataManager.Instance.GameType == GameType.OfflineSnooker || DataManager.Instance.GameType == GameType.OffLineSidePocket)
            {
                return;
            }
            //open info window
            UIManager.Instance.CreateUI("Loading");
            PlayerDataManager.Instance.netWorkRoledata.playerContestAssets.Load(PlayerDataManager.Instance.netWorkRoledata.serverID,
                delegate()
                {
                    UIManager.Instance.DestroyUI("Loading");
                    UIManager.Instance.CreateUI("PopupRoleInfo");

                    (UIManager.Instance.GetUI("PopupRoleInfo") as PopupRoleInfo).InitRoleData(PlayerDataManager.Instance.netWorkRoledata.serverID);
                });
        }
    }

    /// <summary>
    /// Shows a preset chat line: me chooses the own or the opponent bubble, id indexes
    /// JsonManager's languageConfigure table, and the stored Time.time lets Update hide the bubble
    /// ChatDeltaTime seconds later. A new message restarts that wait.
    /// </summary>
    public void ShowChatMessage(bool me, int id)
    {
        if (me)
        {
            NGUITools.SetActive(MyChatNode, true);
            MyChatLabel.text = JsonManager.Instance.languageConfigure[id];
            LastMyChatTime = Time.time;

            // The bubble sprite is sized to the label plus 17 pixels, so a 120-pixel line gives a
            // 137-pixel bubble.
            MyChatSpr.width = MyChatLabel.width + 17;
        }
        else
        {
            NGUITools.SetActive(EneChatNode, true);
            EneChatLabel.text = JsonManager.Instance.languageConfigure[id];
            LastEneChatTime = Time.time;

            EneChatSpr.width = EneChatLabel.width + 17;
        }
    }
    /// <summary>
    /// Hidden by SetScoreShow in the snooker and offline branches.
    /// </summary>
    public UISprite CoinsIcon;

    /// <summary>
    /// Static copies written on each Show: experience within the current level, that level's span,
    /// and the level itself.
    /// </summary>
    public static long CurrLevelExp;
    public static long CurrLevelTotalExp;
    public static int CurrRoleLevel;

    public UISprite MyNameBGMask;
    public UISprite MyHeadBGMask;
    public UISprite EnNameBGMask;
    public UISprite EnHeadBGMask;

    /// <summary>
    /// Marks whose turn it is: that side's name and head masks are opaque white, while the other
    /// side's name mask drops to half alpha and its head mask is tinted grey-blue.
    /// </summary>
    public void SetUIBgShow()
    {
        if(DataManager.Instance.IsMyTurn)
        {
            MyNameBGMask.color = new Color(1f, 1f, 1f, 1f);
            MyHeadBGMask.color = new Color(1f, 1f, 1f, 1f);

            EnNameBGMask.color = new Color(1f, 1f, 1f, 0.5f);
            // Colour components are given out of 255, so 180, 186 and 201 become about 0.71, 0.73
            // and 0.79, with alpha left at 1.
            EnHeadBGMask.color = new Color(180f / 255, 186f / 255, 201f / 255);
        }
        else
        {
            EnNameBGMask.color = new Color(1f, 1f, 1f, 1f);
            EnHeadBGMask.color = new Color(1f, 1f, 1f, 1f);

            MyNameBGMask.color = new Color(1f, 1f, 1f, 0.5f);
            MyHeadBGMask.color = new Color(180f / 255, 186f / 255, 201f / 255);
        }
    }
}
