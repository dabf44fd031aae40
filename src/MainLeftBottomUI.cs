/*
 * Runs the main menu's bottom-left panel: it slides in, and it switches the events, Facebook and
 * friend buttons by panel type and login state. It counts unclaimed activity rewards for a red
 * badge and opens the activity, chest, cue, friend and tutorial screens. Show plays the ShowIn
 * tween, after a 0.4 second delay on the first call only. OnFinished queues one extra Show for the
 * next time that tween finishes, so a Hide followed by the reverse tween brings the panel back
 * with fresh state. RefreshReadIcon fills the shared num field through IsShowRedIcon before
 * writing it to the badge label.
 */
using System;
using UnityEngine;
using System.Collections;

public class MainLeftBottomUI : BaseUI
{
    /// <summary>
    /// Target point for the coin animation after a Facebook login; Show keeps it above the Facebook
    /// button.
    /// </summary>
    public Transform FaceBookRewardTrans;
    public TweenPosition ShowIn;
    public GameObject MaskGameObject;
    public GameObject RedIcon;
    public UILabel RedLabel;
    public GameObject EventsObj;
    public GameObject FbBtn;
    public GameObject Friendobj;
    /// <summary>
    /// False until the first delayed slide-in has run; Show uses it to choose between the delayed
    /// and the immediate tween.
    /// </summary>
    private bool visted = false;
    private Coroutine waitForShowCoroutine;
    /// <summary>
    /// Badge count, reset by RefreshReadIcon and raised by IsShowRedIcon for each reward it finds.
    /// </summary>
    private int num;
    public GameObject CourseOfStudyBtn;
    //课程中用于特殊处理与tips方面的内容
    public static GameType CurrGameType;
    /// <summary>
    /// Set by OnPressCourseBtn, together with CurrGameType, before the tutorial is restarted from
    /// the menu.
    /// </summary>
    public static bool MarkTutorialBtn = false;
    public GameObject FceBookEct;
    //课程中用于特殊处理与tips方面的内容

    IEnumerator WaitForShow()
    {
        // The delay runs before the tween, so the panel waits 0.4 seconds on its first appearance.
        yield return new WaitForSeconds(0.4f);
        ShowIn.PlayForward();
        visted = true;
    }

    public override void Show()
    {
        // The target keeps the Facebook button's x and sits at a fixed height of 280, so coins fly
        // toward the button's column.
        FaceBookRewardTrans.transform.localPosition
            = new Vector3(FbBtn.transform.localPosition.x, 280f, 0f);
        // Players above level 2, or anyone playing offline, lose the course button; the check
        // against its active state avoids setting it again.
        if (PlayerDataManager.Instance.currRoledata.userbase.Level > 2
            || DataManager.Instance.LoginState == LoginType.Offline)
        {
            if (CourseOfStudyBtn != null && NGUITools.GetActive(CourseOfStudyBtn))
            {
                NGUITools.SetActive(CourseOfStudyBtn, false);
            }
        }

        // The badge is hidden first and then left to the shared red icon refresh to show again if
        // it applies.
        RedIcon.SetActive(false);
        RedIconManager.Instance.RefreshReadIconChange();

        if (!visted)
        {
            // The mask is turned off only on the first showing, just before the delayed tween
            // starts.
            UIManager.Instance.SetActive(MaskGameObject,false);
            waitForShowCoroutine = StartCoroutine(WaitForShow());
        }
        else
        {
            ShowIn.PlayForward();
        }

        // Only the events button depends on the panel type; both branches apply the same
        // Facebook/friend rule.
        if (DataManager.Instance.uiPanelType != UIPanelType.UIType_2D)
        {
            NGUITools.SetActive(EventsObj, false);

            // A player flagged with Fb, or logged in through channel 1, sees the friend button
            // instead of the Facebook button.
            if (PlayerDataManager.Instance.currRoledata.userbase.Fb || DataManager.Instance.LoginChannel == 1)
            {
                NGUITools.SetActive(FbBtn, false);
                NGUITools.SetActive(Friendobj, true);
            }
            else
            {
                NGUITools.SetActive(FbBtn, true);
                NGUITools.SetActive(Friendobj, false);
            }
        }
        else
        {
            NGUITools.SetActive(EventsObj, true);

            if (PlayerDataManager.Instance.currRoledata.userbase.Fb || DataManager.Instance.LoginChannel == 1)
            {
                NGUITools.SetActive(FbBtn, false);
                NGUITools.SetActive(Friendobj, true);
            }
            else
            {
                NGUITools.SetActive(FbBtn, true);
                NGUITools.SetActive(Friendobj, false);
            }
        }

        // When the friend button is hidden, the events button takes its spot so no gap is left.
        if (!Friendobj.activeSelf)
            EventsObj.transform.localPosition = Friendobj.transform.localPosition;
    }

    public override void Hide()
    {
        ShowIn.PlayReverse();
        // Stopping the coroutine keeps a pending delayed slide-in from playing after the panel has
        // been hidden.
        StopCoroutine(waitForShowCoroutine);
    }

    public void OnFinished()
    {
        EventDelegate temp = null;
        // The delegate removes itself after one call, so each OnFinished causes exactly one extra
        // Show.
        temp = EventDelegate.Add(ShowIn.onFinished, () =>
                                 {
                                     Show();
                                     ShowIn.RemoveOnFinished(temp);
                                 });
    }

    //Pop up activity menu
    public void OnPressActivityPanel()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressActivity", "all", 1);
        // The state value is added before the OnState(1) check, which decides whether the extra
        // "firstin" event is logged.
        Eventmanager.Instance.AddState(1024);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressActivity", "firstin", 1);
        }
        // Started by name, so the coroutine can also be stopped by that name.
        StartCoroutine("LoadActivityUI");
    }

    IEnumerator LoadActivityUI()
    {
        UIManager.Instance.CreateUI("Loading");
        var WaitTime = Time.time;
		// Waits frame by frame until the popup is loaded and activities are prepared, and until
		// the player's assets stop equalling that exact combination of coins, cash, score and sign
		// count.
		while  (!PopUpActivityUI.IsLoad || !ActivityManager.Instance.ActivitiesPrepared || 
			(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Coins==0 &&
         	PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Cash==0 &&
     		PlayerDataManager.Instance.currRoledata.playerCoinsAssets.Score==1500 &&
         	PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignCount==0))
        {
            // After 5 seconds of waiting the loading screen is closed and a warning is shown
            // instead of the popup.
            if (Time.time - WaitTime >= 5f)
            {
                UIManager.Instance.Hide("Loading");
                WarnningUI.AddWarnning(new WarnningStruct(JsonManager.Instance.languageConfigure[490],
                                                          JsonManager.Instance.languageConfigure[608],
                                                          delegate {
                    UIManager.Instance.Hide("WarnningUI");
                },
                                                          null,1,0)
                                       );

                // Ends the coroutine, so neither the popup nor the activity item is created after
                // a timeout.
                yield break;
            }
            else
            {
                yield return null;
            }
        }
        UIManager.Instance.CreateUI("PopUpActivityUI", UIManager.Instance.Center,false);

        
        // Only the first listed activity that is in the map and has type 0 gets an item; the
        // loading screen is hidden either way.
        for (int i = 0; i < ActivityManager.Instance.ActivitiesList.list.Count; i++)
        {
            if (ActivityManager.Instance.map.ContainsKey(ActivityManager.Instance.ActivitiesList.list[i]) )
            {
                var item = ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]] as ActivitySign;
                if (ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]].type == 0 )
                {
                    (UIManager.Instance.GetUI("PopUpActivityUI") as PopUpActivityUI).CreateActivityItem(item.id);

                    break;
                }
            }
        }
        UIManager.Instance.Hide("Loading");
    }

    //Pop up the reward menu
    public void OnPressTreasurehandler()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressChest", "all", 1);
        Eventmanager.Instance.AddState(2048);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressChest", "firstin", 1);
        }

        // The analytics and state have already been recorded when this returns, but the chest
        // screen opens only after the cue fragment data has finished loading.
        if (!CueFragsManager.Instance.InitFinished)
        {
            return;
        }

        //Show reward menu
        UIManager.Instance.CreateUI("OpenBoxUI");
    }

    //Pop up cue menu
    public void OnPressCuesHandler()
    {
        AnalyticsManager.Instance.CustomEvent("mainmenu", "pressCues", "all", 1);
        Eventmanager.Instance.AddState(1024);
        if (Eventmanager.Instance.OnState(1))
        {
            AnalyticsManager.Instance.CustomEvent("mainmenu", "pressCues", "firstin", 1);
        }
        //Show cue ui
        UIManager.Instance.CreateUI("ShopCuesUI");

        //Display coinsto market
        (UIManager.Instance.GetUI("ShopCuesUI") as ShopCuesUI).OnPressCoinsHandler();
    }

    //Pop up facebook menu 
    public void OnOPressFaceBookHanlder()
    {
        //Deal with the facebook event
        if (FacebookHandler.Instance!=null)
            FacebookHandler.Instance.Login(delegate(Facebook.Unity.AccessToken aToken) { 
                //Display gold for the facebook
                if (UIManager.Instance.ContainsUI("MainLeftBottomUI"))
                {
                    // The coin animation starts from this panel's FaceBookRewardTrans and is added
                    // only when this panel is still registered with the UI manager.
                    var item = new GoldAndDiamondData("MainRightTopUI", 0, 5, ((MainLeftBottomUI)UIManager.Instance.GetUI("MainLeftBottomUI")).FaceBookRewardTrans);
                    GoldAndDiamongManager.Instance.Add(item);
                }
                
                // Storing channel 1 records the Facebook login; the same channel value hides the
                // Facebook button in Show and RefreshFacebookBtn.
                PlayerPrefs.SetInt("loginChannel", 1);
                PlayerIODataBaseServerSessionManager.Instance.MyRoom.ReqBindProfile("simplef" + aToken.UserId);
            });
    }

    //Refresh the red icon
    public void RefreshReadIcon()
    {
        // The count is cleared first, so the offline early return leaves it at zero without
        // changing the badge's visibility.
        num = 0;
        if (DataManager.Instance.LoginState == LoginType.Offline)
        {
            return;
        }


        if (RedIcon != null)
        {
            if (IsShowRedIcon())
            {
                RedIcon.SetActive(true);
            }
            else
            {
                RedIcon.SetActive(false);
            }

            // The label shows the count IsShowRedIcon built up, even when the badge itself is
            // hidden.
            RedLabel.text = num.ToString();
        }

    }

    //Determine whether you show the red icon
    private bool IsShowRedIcon()
    {
        //The icon flag init
        bool isShowIcon = false;

        // With no activity list, or an empty one, the count stays zero.
        if (ActivityManager.Instance.ActivitiesList == null ||
           ActivityManager.Instance.ActivitiesList.list.Count <= 0)
        {
            return false;
        }

        //Check the activity
        for (int i = 0; i < ActivityManager.Instance.ActivitiesList.list.Count; i++)
        {
            // Activities named in the list but missing from the map are skipped.
            if (ActivityManager.Instance.map.ContainsKey(ActivityManager.Instance.ActivitiesList.list[i]))
            {
                var activityData = ActivityManager.Instance.map[ActivityManager.Instance.ActivitiesList.list[i]];
                
            
                if (activityData.type == ActivityBase.ActivityType.Recharge)
                {
                    // A recharge activity adds at most one to the count.
                    if (ActivitySignUI.IsShowRedIcon())
                    {
                        isShowIcon = true;
                        num++;
                    }
                }
                else if (activityData.type == ActivityBase.ActivityType.CountCanGotReward)
                {
                    var data = activityData as LTAchieveCondition1;
                    for (var j = 0; j < data.assets.Count; j++)
                    {
                        // Condition activities add one for each unclaimed reward whose threshold
                        // the count has reached; with thresholds 10, 20 and 50, a count of 25 and
                        // nothing claimed, two are added.
                        if (!ActivityManager.Instance.IsGotReward(j, data.Mark) && data.Count >= data.ConditionValue[j])
                        {
                                isShowIcon = true;
                                num++;
                        }
                    }
                }
                else if (activityData.type == ActivityBase.ActivityType.LeijiReward)
                {
                    var data = activityData as LTAchieveCondition2;
                    for (var j = 0; j < data.assets.Count; j++)
                    {
                        if (!ActivityManager.Instance.IsGotReward(j, data.Mark) && data.Count >= data.ConditionValue[j])
                        {
                                isShowIcon = true;
                                num++;
                        }
                    }
                }
            }
        }
        return isShowIcon;
    }

    public void OnPressCourseBtn()
    {
        // Saves the current game type in the static field before the tutorial is restarted.
        CurrGameType = DataManager.Instance.GameType;

        MarkTutorialBtn = true;
        // State -1 makes the tutorial helper begin again from its start, not from a saved step.
        TutorialLogicHelper.Instance.TutorialState = -1;
        TutorialLogicHelper.Instance.ChangeToStart();
        TutorialLogicHelper.Instance.CheckToStartTutorial();
    }

    //Pop up friend menu
    public void OnPressFriendHandler()
    {
        // Contest data is reloaded only while total winnings read zero; the friend popup opens
        // without waiting for that load.
        if (PlayerDataManager.Instance.currRoledata.playerContestAssets.TotalWinnings == 0)
        {
            PlayerDataManager.Instance.currRoledata.playerContestAssets.Load(PlayerDataManager.Instance.currRoledata.serverID,
                                                                             () =>
                {
                }, null);
        }
        UIManager.Instance.CreateUI("PopupFriendUI");
        FacebookHandler.Instance.GetInvitableFriends();
        AnalyticsManager.Instance.CustomEvent("number", "press_friend", "all", 1);
    }

    public void RefreshFacebookBtn(){
        // Same rule as Show, for callers that only need the Facebook/friend button pair updated.
        if (PlayerDataManager.Instance.currRoledata.userbase.Fb|| DataManager.Instance.LoginChannel == 1)
        {
            NGUITools.SetActive(FbBtn.gameObject, false);
            NGUITools.SetActive(Friendobj, true);
        }
        else
        {
            NGUITools.SetActive(FbBtn.gameObject, true);
            NGUITools.SetActive(Friendobj, false);
        }

    }

    void Update()
    {
        // With no popup open the effect keeps whatever state it had.
        if (PopUpMenuBaseUI.OpenedMenuStack.Count == 0)
        {
            return;
        }
        // The effect is active only while this panel's name is on top of the popup stack; the
        // active-state checks avoid setting it every frame.
        if (PopUpMenuBaseUI.OpenedMenuStack.Peek().Equals("MainLeftBottomUI"))
        {
            if (!NGUITools.GetActive(FceBookEct))
            {
                NGUITools.SetActive(FceBookEct, true);
            }
        }
        else if (NGUITools.GetActive(FceBookEct))
        {
            NGUITools.SetActive(FceBookEct, false);
        }
    }
}
