/*
 * Applies a server message that names whose turn it is and sets up the next shot. The handler
 * works from values already put on the message through its properties. It updates the turn flag
 * and combo count, and picks the aiming-line style from the shooter's cue. It clears per-shot
 * force, pivot, slope, foul and white-ball state, then starts the shot timer from the server time.
 * It resets timers and pivot in the on-screen UI, seeds the shared random helper, and reloads ads
 * depending on how the turn changed.
 */
using System;
using UnityEngine;
using PlayerIOClient;

namespace Protocol
{
    public class RltCurrentPlayerAndTimeSide : RltProtocolBase
    {
        private string currentID;

        private float serverTime;

        private bool isObeyRules;

        private bool isFirstShot;

        private bool needSelectHole;

        private long randNow;

        private int targetBall;

        public string CurrentID
        {
            get { return currentID; }
            set { currentID = value; }
        }

        public float ServerTime
        {
            get { return serverTime; }
            set { serverTime = value; }
        }

        public bool IsObeyRules
        {
            get { return isObeyRules; }
            set { isObeyRules = value; }
        }

        public bool IsFirstShot
        {
            get { return isFirstShot; }
            set { isFirstShot = value; }
        }

        public bool NeedSelectHole
        {
            get { return needSelectHole; }
            set { needSelectHole = value; }
        }

        public long RandNow
        {
            get { return randNow; }
            set { randNow = value; }
        }

        public int TargetBall
        {
            get { return targetBall; }
            set { targetBall = value; }
        }

        /// <summary>
        /// All paramater needed be initialize when instantiate on unity editor 
        /// </summary>
        public override void handler()
        {
            if (!CanHandle())
            {
                throw new OutOfParamaterException();
            }

            // 赋值上个状态,作为判断的依据
            NewGameManager.Instance.LastMySleepTime = -1;

            NewGameManager.Instance.GameStarted = true;

            if (NewGameManager.Instance.PlayWithAI)
                NewGameManager.Instance.m_kTableController._9ballAI.Caluculating = false;

            // Taken before IsMyTurn is overwritten, so the code below can tell a turn change from
            // a repeated turn.
            var lastIsMyTurn = DataManager.Instance.IsMyTurn;

            NewGameManager.Instance.LastMySleepTime = -1;

            // 此处不能使用!=号,因为隔壁的tag又来了
            DataManager.Instance.IsMyTurn = (currentID.Equals(PlayerDataManager.Instance.currRoledata.serverID));

            // 之前是自己的回合且现在还是自己的回合
            if (lastIsMyTurn == DataManager.Instance.IsMyTurn && !isFirstShot) {
                // The test is equality, so the count rises when the same side shoots again, mine
                // or the opponent's. For example, my turn followed by my turn raises 1 to 2, while
                // any switch, or a first shot, sets 0.
                NewGameManager.Instance.ComboCount++;
            } else {
                NewGameManager.Instance.ComboCount = 0;
            }

            // Shown only on the switch from the opponent to me, not on my repeated turns.
            if (DataManager.Instance.IsMyTurn && !lastIsMyTurn)
            {
                GameTips1UI.ShowYourTurn();
            }

            if (DataManager.Instance.IsMyTurn)
            {
                // The boundary line is on when the shooter's cue has Color above 1: my own cue on
                // my turn, the opponent's cue otherwise.
                Trajectory.SetBoundaryUnrealballLine(JsonManager.Instance.findCueByID(PlayerDataManager.Instance.currRoledata.userbase.UsingCue).Color > 1);
            }
            else
            {
                Trajectory.SetBoundaryUnrealballLine(JsonManager.Instance.findCueByID(PlayerDataManager.Instance.netWorkRoledata.userbase.UsingCue).Color > 1);
            }


            // The shot button starts disabled for the new turn.
            if (UIManager.Instance.ContainsUI("CueForceUI"))
            {
                (UIManager.Instance.GetUI("CueForceUI") as CueForceUI).SetUIShow();
                (UIManager.Instance.GetUI("CueForceUI") as CueForceUI).ChangeShotButtonState(false);
            }

            // 解锁服务器停止球桌检测,重新计算延迟
            NewGameManager.Instance.LastGotSyncShotCurrTime = Time.realtimeSinceStartup;

            // Tips show on the opening shot or after a shot that broke the rules; otherwise they
            // are hidden.
            if (isFirstShot || !isObeyRules)
            {
                NewGameManager.Instance.IsShowTipInfo = true;
            }
            else
            {
                NewGameManager.Instance.IsShowTipInfo = false;
            }

            NewGameManager.Instance.IsFirstShot = isFirstShot;

            NewGameManager.Instance.IsObeyRules = isObeyRules;
            NewGameManager.Instance.IsDragWhiteBall = false;
            NewGameManager.Instance.m_kTableController.IsMoveWhiteBall = false;
            // -1 means no ball has been hit yet this shot.
            NewGameManager.Instance.FirstHitBallID = -1;
            NewGameManager.Instance.HitWallsCount = 0;
            NewGameManager.Instance.GameStarted = true;
            // Only the local player's turn gives cue control.
            NewGameManager.Instance.CanControlCue = (DataManager.Instance.IsMyTurn);
            // Force, pivot and slope from the previous shot are zeroed so they don't carry into
            // this one.
            DataManager.Instance.SetForceValueFromServer(0);
            DataManager.Instance.SetBallPivotTransFromServer(Vector3.zero);
            DataManager.Instance.SetSlopeValueFromServer(0);

            // The shot countdown starts from the server-supplied time.
            NewGameManager.Instance.StartCalculateShotTime(serverTime);
            NewGameManager.Instance.NetWorkAllIsSleeping = true;
            GameTips2UI.ThisTurnShownCombo = false;
            NewGameManager.Instance.m_kTableController.ResetSelectBallBag();

            // When a pocket must be chosen, only the shooting player sees the tip (language entry
            // 707), which hides after 5 seconds. Both clients mark the turn as shot and set up the
            // pocket selection.
            if (needSelectHole)
            {
                if (DataManager.Instance.IsMyTurn)
                {
                    // The tip UI is created on first use and shown again later.
                    if (UIManager.Instance.ContainsUI("TipsInfoUI") == false)
                        UIManager.Instance.CreateUI("TipsInfoUI", UIManager.Instance.RightBottom, true);
                    else
                        UIManager.Instance.Show("TipsInfoUI");
                    (UIManager.Instance.GetUI("TipsInfoUI") as TipsInfoUI).Init(JsonManager.Instance.languageConfigure[707]);

                    UIManager.Instance.StartCoroutine(TipsInfoUI.WaitHide(5f));
                }
                NewGameManager.Instance.Shoted = true;
                NewGameManager.Instance.m_kTableController.InitSelectBag();
            }
            else
            {
                NewGameManager.Instance.Shoted = false;
            }

            if (UIManager.Instance.ContainsUI("GameSceneLeftTopUI"))
            {
                (UIManager.Instance.GetUI("GameSceneLeftTopUI") as GameSceneLeftTopUI).SetShow();
            }

            if (UIManager.Instance.ContainsUI("GameSceneRightTopUI"))
            {
                (UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).PointNode.SetActive(false);
            }

            if (UIManager.Instance.ContainsUI("GameSceneRightTopUI"))
            {
                (UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).ResetPivot();
                (UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).RestSlop();
            }


            NewGameManager.Instance.TargetBall = targetBall;
            if (UIManager.Instance.ContainsUI("GameSceneTopPlayerInfoUI"))
            {
                GameSceneTopPlayerInfoUI ui = (UIManager.Instance.GetUI("GameSceneTopPlayerInfoUI") as GameSceneTopPlayerInfoUI);
                ui.RefreshBallsShow();
                // Both players' time bars refill to full and turn white, and LastTime -1 clears
                // the last shown time.
                ui.MyTimeStrip.fillAmount = 1.0f;
                ui.EneTimeStrip.fillAmount = 1.0f;
                ui.LastTime = -1;
                ui.MyTimeStrip.color = Color.white;
                ui.EneTimeStrip.color = Color.white;
                ui.SetUIBgShow();
            }

            // The server value for this shot is passed to the shared random helper as its seed.
            MathHelper.Instance.setSeed(randNow);
            AchievementManager.Instance.InitPerShot();
            NewGameManager.Instance.IsGetCurrentPlayerAndTime = true;

            NewGameManager.Instance.m_kTableController.CueController.SetCuesTexture();

            // Ads reload when my turn starts after the opponent's, with any in-game ad screens
            // removed first. On the opponent's turn they reload only for the first shot.
            if (DataManager.Instance.IsMyTurn)
            {
                if (!lastIsMyTurn)
                {
                    if (UIManager.Instance.ContainsUI("GameSceneAdsUI"))
                        UIManager.Instance.DestroyUI("GameSceneAdsUI");

                    if (UIManager.Instance.ContainsUI("PopUpAdsInGameUI"))
                    {
                        AdmobHelper.Instance.DestroyAds();

                        UIManager.Instance.DestroyUI("PopUpAdsInGameUI");
                    }
                    NativeAdsManager.Instance.LoadAds(2);

                    AdmobHelper.Instance.LoadAds();
                }
            }
            else
            {
                if (isFirstShot)
                {
                    NativeAdsManager.Instance.LoadAds(2);
                    AdmobHelper.Instance.LoadAds();
                }
            }
        }

        private bool CanHandle()
        {
            return true;
        }
    }
}
