/*
 * Applies the snooker version of the turn sync. The server names the current player and sends the
 * shot time, rule and first-shot flags, whether the cue ball may be repositioned, the target ball,
 * a random seed and deltaScore. The handler resets per-shot state and compares the new turn owner
 * with the saved previous one to update the break total, banner and ads. It then restarts the shot
 * clock and resets the open game-scene panels. When the rules were not obeyed or the target is at
 * most 2, it collects balls that are out from a computed index onward and puts them back in their
 * default positions.
 */
using UnityEngine;
using Protocol;

namespace Protocol
{
	/// <summary>
	/// 同步剩余时间及当前玩家和当前什么状态组合游戏
	/// </summary>
	public class RltCurrentPlayerAndTimeSnooker : RltProtocolBase
	{
		private string currentID;
		private float serverTime;
		private bool isObeyRules;
		/// <summary>
		/// Copied to NewGameManager.canDragWhiteBallInSnooker.
		/// </summary>
		private bool needResetWhiteBall;
		private bool isFirstShot;
		private long randNow;
		/// <summary>
		/// Stored in NewGameManager.TargetBall; it also sets where the ball-return loop in handler
		/// starts.
		/// </summary>
		private int targetBall;

		/// <summary>
		/// Added to ComboCount while the same player keeps the turn.
		/// </summary>
		public int deltaScore;//当前球的价值

		public RltCurrentPlayerAndTimeSnooker() {}
		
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
		
		public bool NeedResetWhiteBall {
			get { return needResetWhiteBall; }
			set { needResetWhiteBall = value; }
		}
		
		
		public bool IsFirstShot {
			get { return isFirstShot; }
			set { isFirstShot = value; }
		}

		public long RandNow {
			get { return randNow; }
			set { randNow = value; }
		}

		public int TargetBall {
			get { return targetBall; }
			set { targetBall = value; }
		}

        public int DeltaScore
        {
            get { return deltaScore; }
            set { deltaScore = value; }
        }

		public override void handler() {

            LogHelper.Instance.Log("deltaScore:" + deltaScore);
            NewGameManager.Instance.LastMySleepTime = -1f;
            // Unlike the 8-ball handler, this one has no scene check, so it runs in any active
            // scene.
            NewGameManager.Instance.GameStarted = true;
            if (NewGameManager.Instance.PlayWithAI)
            {
                NewGameManager.Instance.m_kTableController.snookerAI.Caluculating = false;
            }

			NewGameManager.Instance.IsFirstShot = isFirstShot;
			NewGameManager.Instance.IsObeyRules = isObeyRules;

            NewGameManager.Instance.IsDragWhiteBall = false;
			NewGameManager.Instance.Shoted = false;


            NewGameManager.Instance.FirstHitBallID = -1;
            NewGameManager.Instance.HitWallsCount = 0;

            // Read before IsMyTurn is overwritten; the banner, break and ads checks below compare
            // against this saved value.
            bool tempBool = DataManager.Instance.IsMyTurn;//上次是否是自己的回合
			DataManager.Instance.IsMyTurn = currentID.Equals (PlayerDataManager.Instance.currRoledata.serverID) ? true : false;

            if(DataManager.Instance.IsMyTurn && !tempBool)
            {
                GameTips1UI.ShowYourTurn();
            }

            // Here ComboCount is a points total, not a turn count. With ComboCount 4 and
            // deltaScore 3 the break banner shows 7 and the total becomes 7. From 0 no banner is
            // shown and the total becomes 3. A side change or a first shot resets it to 0.
            if (tempBool == DataManager.Instance.IsMyTurn && !isFirstShot)//几个回合在自己的回合
            {
                if (NewGameManager.Instance.ComboCount > 0)
                {
                    GameTips2UI.ShowBreak(NewGameManager.Instance.ComboCount + deltaScore);
                }
                NewGameManager.Instance.ComboCount += deltaScore;
            }
            else
            {
                NewGameManager.Instance.ComboCount = 0;
            }
            // The boundary line setting follows the shooter's cue: true when that cue's Color
            // value is above 1.
            if (DataManager.Instance.IsMyTurn)
            {
                bool abc = (JsonManager.Instance.findCueByID(PlayerDataManager.Instance.currRoledata.userbase.UsingCue).Color > 1) ? true : false;
                Trajectory.SetBoundaryUnrealballLine(abc);
            }
            else
            {
                bool abc = (JsonManager.Instance.findCueByID(PlayerDataManager.Instance.netWorkRoledata.userbase.UsingCue).Color > 1) ? true : false;
                Trajectory.SetBoundaryUnrealballLine(abc);
            }
            NewGameManager.Instance.LastGotSyncShotCurrTime = Time.realtimeSinceStartup;

			DataManager.Instance.SetForceValueFromServer (0);
			DataManager.Instance.SetBallPivotTransFromServer (Vector3.zero);
			DataManager.Instance.SetSlopeValueFromServer (0);

            // Only the player whose turn it is may control the cue.
            NewGameManager.Instance.CanControlCue = DataManager.Instance.IsMyTurn;
            NewGameManager.Instance.canDragWhiteBallInSnooker = needResetWhiteBall;

            NewGameManager.Instance.NetWorkAllIsSleeping = true;
            if (UIManager.Instance.ContainsUI("CueForceUI"))
            {
                ((CueForceUI)UIManager.Instance.GetUI("CueForceUI")).SetUIShow();
                ((CueForceUI)UIManager.Instance.GetUI("CueForceUI")).ChangeShotButtonState(false);
            }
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

            NewGameManager.Instance.StartCalculateShotTime(serverTime);
      
            // Tip info is shown on a first shot or when the rules were not obeyed.
            NewGameManager.Instance.IsShowTipInfo = (isFirstShot || !isObeyRules) ? true : false;
           
            NewGameManager.Instance.TargetBall = targetBall;


            if (UIManager.Instance.ContainsUI("GameSceneTopPlayerInfoUI"))
            {
                GameSceneTopPlayerInfoUI ui = ((GameSceneTopPlayerInfoUI)UIManager.Instance.GetUI("GameSceneTopPlayerInfoUI"));
                ui.RefreshBallsShow();
                ui.MyTimeStrip.fillAmount = 1f;
                ui.EneTimeStrip.fillAmount = 1f;
                ui.LastTime = -1f;
                // Unlike the 8-ball handler, both time strips are also reset to white here.
                ui.MyTimeStrip.color = Color.white;
                ui.EneTimeStrip.color = Color.white;
                ui.SetUIBgShow();
            }
            // Seeds MathHelper with the server-sent value, so random draws after this follow that
            // seed.
            MathHelper.Instance.setSeed(randNow);

			AchievementManager.Instance.InitPerShot();

            // Balls marked out from index max(16, targetBall + 14) to the end of AllBallsList are
            // collected and then returned to their default positions. For example, targetBall 2
            // starts at 16, and a broken rule with targetBall 5 starts at 19. Lower indices are
            // never collected.
            if (!isObeyRules || targetBall <= 2)
            {
				// Cleared first, so the list holds only the balls found out in this pass.
				NewGameManager.Instance.m_kTableController.TurnColorBallsInHoleList.Clear();
				for(int i = System.Math.Max(16,targetBall+14);i < NewGameManager.Instance.m_kTableController.AllBallsList.Count;i++)
				{
					if(NewGameManager.Instance.m_kTableController.AllBallsList[i].ballIsOut)
					{
						NewGameManager.Instance.m_kTableController.TurnColorBallsInHoleList.Add(NewGameManager.Instance.m_kTableController.AllBallsList[i]);
					}
				}
				NewGameManager.Instance.m_kTableController.PutColorBallsBackToTheDefaultPosition();
            }

            if (UIManager.Instance.ContainsUI("GameSceneLetrodUI"))
            {
                ((GameSceneLetrodUI)UIManager.Instance.GetUI("GameSceneLetrodUI")).SetShow();
            }
            NewGameManager.Instance.m_kTableController.CueController.SetCuesTexture();
            // When the turn has just switched to us, the open ad panels are destroyed and new ads
            // are requested. While the opponent shoots, ads are requested only on a first shot.
            if (DataManager.Instance.IsMyTurn)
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

        /// <summary>
        /// Lists the message fields for logging; deltaScore is not included.
        /// </summary>
        public override string ToString()
        {
            return string.Format("[RltCurrentPlayerAndTimeSnooker: currentID={0}, serverTime={1}, isObeyRules={2}, needResetWhiteBall={3}, isFirstShot={4}, randNow={5}, targetBall={6}]", new object[]{currentID, serverTime, isObeyRules, needResetWhiteBall, isFirstShot, randNow, targetBall});
        }
    }

}
