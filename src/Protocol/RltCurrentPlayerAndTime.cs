/*
 * Applies a server message that names the player whose turn starts. The message also carries the
 * shot time, rule and first-shot flags, a hole-selection flag and a random seed. The handler
 * compares the new turn owner with the previous one to update the combo count, the turn banner and
 * ads. It then resets per-shot state in NewGameManager and DataManager, restarts the shot clock
 * from serverTime, resets the game-scene panels that are open, and seeds MathHelper. Most panel
 * updates are guarded by ContainsUI, so panels that are not open are skipped.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 同步剩余时间及当前玩家
	/// </summary>
	public class RltCurrentPlayerAndTime : RltProtocolBase
	{
		/// <summary>
		/// ID of the player whose turn starts; compared with the local player's serverID to set
		/// IsMyTurn.
		/// </summary>
		private string currentID;
		/// <summary>
		/// Passed to NewGameManager.StartCalculateShotTime to restart the shot clock.
		/// </summary>
		private float serverTime;
		private bool isObeyRules;
		private bool isFirstShot;
		/// <summary>
		/// When true, Shoted is set true and the table controller's select bag is initialised; when
		/// false, Shoted is cleared.
		/// </summary>
		private bool needSelectHole;
		
		/// <summary>
		/// Passed to MathHelper.setSeed near the end of handler; public, unlike the other fields.
		/// </summary>
		public long randNow;

		public RltCurrentPlayerAndTime() {}

		public string CurrentID {
			get { return currentID; }
			set { currentID = value; }
		}

		public float ServerTime {
			get { return serverTime; }
			set { serverTime = value; }
		}

		public bool IsObeyRules {
			get { return isObeyRules; }
			set { isObeyRules = value; }
		}

		public bool IsFirstShot {
			get { return isFirstShot; }
			set { isFirstShot = value; }
		}

		public bool NeedSelectHole {
			get { return needSelectHole; }
			set { needSelectHole = value; }
		}

		public long RandNow {
			get { return randNow; }
			set { randNow = value; }
		}

		public override void handler() {
            // On the GameStart scene the handler returns before touching any state, so IsMyTurn
            // and ComboCount keep their previous values there.
            if (UnityEngine.SceneManagement.SceneManager.GetActiveScene().name == "GameStart")
            {
                //开始界面随机出球
                return;
            }
            // Must be read before IsMyTurn is overwritten; every later check on whether the turn
            // changed compares against this saved value.
            bool tempBool = DataManager.Instance.IsMyTurn;//上次是否是自己的回合
            NewGameManager.Instance.LastMySleepTime = -1f;
			// Turn ownership is decided by string equality with the local player's serverID; any
			// other ID means it is not our turn.
			DataManager.Instance.IsMyTurn = currentID.Equals (PlayerDataManager.Instance.currRoledata.serverID) ? true : false;
            // Here ComboCount counts consecutive turns kept by the same side. If it is 2, the same
            // player keeps the table and this is not a first shot, it becomes 3; a change of side
            // or a first shot resets it to 0.
            if (tempBool == DataManager.Instance.IsMyTurn && !isFirstShot)//几个回合在自己的回合
            {
                NewGameManager.Instance.ComboCount += 1;
            }
            else
            {
                NewGameManager.Instance.ComboCount = 0;
            }
            // The banner appears only on a switch from the opponent's turn to ours, not when we
            // keep the turn.
            if (DataManager.Instance.IsMyTurn && !tempBool)
            {
				GameTips1UI.ShowYourTurn();
            }
			// The boundary line setting follows the cue of whoever shoots now. It is true when
			// that cue's Color value is above 1, looked up from currRoledata for us or
			// netWorkRoledata for the opponent.
			if (DataManager.Instance.IsMyTurn) {
                bool abc = (JsonManager.Instance.findCueByID(PlayerDataManager.Instance.currRoledata.userbase.UsingCue).Color > 1) ? true : false;
                Trajectory.SetBoundaryUnrealballLine(abc);
			} else {
                bool abc = (JsonManager.Instance.findCueByID(PlayerDataManager.Instance.netWorkRoledata.userbase.UsingCue).Color > 1) ? true : false;
                Trajectory.SetBoundaryUnrealballLine(abc);
			}
			if (UIManager.Instance.ContainsUI ("CueForceUI")) {
				((CueForceUI)UIManager.Instance.GetUI ("CueForceUI")).SetUIShow ();
				((CueForceUI)UIManager.Instance.GetUI ("CueForceUI")).ChangeShotButtonState (false);
			}
			// Real time of this sync, unaffected by Time.timeScale.
			NewGameManager.Instance.LastGotSyncShotCurrTime = Time.realtimeSinceStartup;
			// Tip info is shown on a first shot or when the rules were not obeyed.
			NewGameManager.Instance.IsShowTipInfo = (isFirstShot || !isObeyRules)?true:false;
			NewGameManager.Instance.IsFirstShot = isFirstShot;
			NewGameManager.Instance.IsObeyRules = isObeyRules;

            NewGameManager.Instance.IsDragWhiteBall = false;
            NewGameManager.Instance.m_kTableController.IsMoveWhiteBall = false;

            NewGameManager.Instance.FirstHitBallID = -1;
            NewGameManager.Instance.HitWallsCount = 0;

			// Clears the server-driven force, pivot and slope, so the new turn starts from zero
			// values.
			DataManager.Instance.SetForceValueFromServer (0);
			DataManager.Instance.SetBallPivotTransFromServer (Vector3.zero);
			DataManager.Instance.SetSlopeValueFromServer (0);

            NewGameManager.Instance.StartCalculateShotTime(serverTime);

            NewGameManager.Instance.NetWorkAllIsSleeping = true;

            GameTips2UI.ThisTurnShownCombo = false;
            NewGameManager.Instance.m_kTableController.ResetSelectBallBag();

            // With hole selection, Shoted is set and the select bag is initialised for both
            // players. The tip (language entry 707) is shown only to the player whose turn it is
            // and is hidden after 5 seconds by a coroutine run on UIManager.
            if (needSelectHole)
            {
                if (DataManager.Instance.IsMyTurn)
                {
                    TipsInfoUI.LoadTipsInfoUI();
                    if (UIManager.Instance.ContainsUI("TipsInfoUI"))
                    {
                        ((TipsInfoUI)UIManager.Instance.GetUI("TipsInfoUI")).Init(JsonManager.Instance.languageConfigure[707]);
                        UIManager.Instance.StartCoroutine(TipsInfoUI.WaitHide(5.0f));
                    }
                }
                NewGameManager.Instance.Shoted = true;
                NewGameManager.Instance.m_kTableController.InitSelectBag();
            }
            else
            {
                NewGameManager.Instance.Shoted = false;
            }
            NewGameManager.Instance.GameStarted = true;

            if (NewGameManager.Instance.PlayWithAI)
            {
                NewGameManager.Instance.m_kTableController.eightBallAI.Caluculating = false;
            }

            // Cue control is granted exactly when the turn is ours.
            NewGameManager.Instance.CanControlCue = DataManager.Instance.IsMyTurn;

            if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
            {
                ((GameSceneLeftTopUI)UIManager.Instance.GetUI("GameSceneLeftTopUI")).SetShow();
            }
            if (UIManager.Instance.ContainsUI("GameSceneRightTopUI"))
            {
                ((GameSceneRightTopUI)UIManager.Instance.GetUI("GameSceneRightTopUI")).PointNode.SetActive(false);
            }


            if (UIManager.Instance.ContainsUI("GameSceneRightTopUI"))
            {
                ((GameSceneRightTopUI)UIManager.Instance.GetUI("GameSceneRightTopUI")).ResetPivot();
                ((GameSceneRightTopUI)UIManager.Instance.GetUI("GameSceneRightTopUI")).RestSlop();
            }

            if (UIManager.Instance.ContainsUI("CuesSlopAndBallPivotUI"))
            {
                UIManager.Instance.Hide("CuesSlopAndBallPivotUI");
            }

            if (UIManager.Instance.ContainsUI("GameSceneTopPlayerInfoUI"))
            {
                GameSceneTopPlayerInfoUI ac = ((GameSceneTopPlayerInfoUI)UIManager.Instance.GetUI("GameSceneTopPlayerInfoUI"));
                ac.RefreshBallsShow();
                ac.MyTimeStrip.fillAmount = 1f;
                ac.EneTimeStrip.fillAmount = 1f;
                ac.LastTime = -1f;
                ac.SetUIBgShow();
            }
            // Seeds MathHelper with the server-sent value, so random draws after this follow that
            // seed.
            MathHelper.Instance.setSeed(randNow);

			AchievementManager.Instance.InitPerShot();

            // Set only after all the per-turn resets above have run.
            NewGameManager.Instance.IsGetCurrentPlayerAndTime = true;

            NewGameManager.Instance.m_kTableController.CueController.SetCuesTexture();

            // When the turn has just switched to us, the in-game ad panels that are open are
            // destroyed and new ads are requested. While the opponent shoots, ads are requested
            // only on a first shot.
            if(DataManager.Instance.IsMyTurn)
            {
                if (!tempBool)
                {
                    if (UIManager.Instance.ContainsUI("GameSceneAdsUI"))
                    {
                        UIManager.Instance.DestroyUI("GameSceneAdsUI");
                    }

                    if (UIManager.Instance.ContainsUI ("PopUpAdsInGameUI")) {
                        AdmobHelper.Instance.DestroyAds ();
                        UIManager.Instance.DestroyUI("PopUpAdsInGameUI");
                    }
                    NativeAdsManager.Instance.LoadAds(2);
                    AdmobHelper.Instance.LoadAds();
                }
            }
            else if (isFirstShot)
            {
                NativeAdsManager.Instance.LoadAds(2);
                AdmobHelper.Instance.LoadAds();
            }
		}
	}
	
}
