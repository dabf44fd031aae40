/*
 * Drives the in-match give-up panel for snooker modes. While every ball is at rest, each frame
 * refreshes the remaining-points and lead labels from the game manager. As soon as the current
 * game type is not a snooker one, the panel removes itself. Show slides the panel in with a tween,
 * first shrinking and moving it on narrow logical widths. GoToGameOver queues a confirmation
 * warning whose accept branch runs LeaveHandler, marks the match as over, and then starts the
 * battle-end screen coroutine.
 */
using UnityEngine;
using System;

public class GiveUpBtnUI :BaseUI
{
    public TweenPosition BtnFromTo;
    public GameObject GiveupBtn;
    public GameObject GiveupAll;
    public UILabel Left_Remain_Label2;
    public UILabel Right_Ahead_Label;
    public UILabel Right_Ahead_Label2;

    void Update()
    {
        // Non-snooker game types fall to the else branch, which destroys this UI on the first
        // frame it runs.
        if(DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker)
        {
            if(Left_Remain_Label2!=null)
            {
                // Labels are refreshed only when the game manager reports all balls asleep, so
                // they stay still during a shot. The lead is score1 minus score2; e.g. 40 and 55
                // give -15.
                if (NewGameManager.Instance.AllIsSleeping)
                {
                    ShowRemainAndAhead(
                        NewGameManager.Instance.SnookerRemianCounter(),
                        NewGameManager.Instance.score1 - NewGameManager.Instance.score2);
                }
            }
            
        }
        else
        {
            OnDestroy1();
        }
    }
    override public void Hide()
    { 
    }

    public override void Show()
    {
        if (NGUITools.GetActive(GiveupBtn))
        {
            NGUITools.SetActive(GiveupBtn, false);
        }

        // The layout override applies only when the logical width is at most 1.25 times the
        // default width; otherwise the prefab's own placement and tween endpoints stay.
        if (UIManager.Instance.logicWidth <= UIManager.defaultWidth * 1.25)
        {
            GiveupAll.transform.localScale = new Vector3(0.8f, 0.8f, 1);
            GiveupAll.transform.localPosition = new Vector3(-179, -522, 0);
            BtnFromTo.from = new Vector3(-179, -522, 0);
            BtnFromTo.to = new Vector3(-179, -320, 0);
        }
        // Played after the endpoints are set, so on narrow screens the tween moves from y -522 up
        // to y -320.
        BtnFromTo.PlayForward();

    }
    public void OnDestroy1()
    {
        UIManager.Instance.DestroyUI("GiveUpBtnUI");
    }
    public void ShowRemainAndAhead(int remian, int ahead)
    {
        Left_Remain_Label2.text = remian.ToString();
        Right_Ahead_Label2.text = ahead.ToString();
        // Zero counts as behind, since only a strictly positive lead shows ahead.
        if (ahead > 0)
        {
            Right_Ahead_Label.text = "ahead:";
        }
        else
        {
            Right_Ahead_Label.text = "behind:";
        }
    }

    public void GoToGameOver()
    {
        var content=string.Format(JsonManager.Instance.languageConfigure[541], JsonManager.Instance.languageConfigure[746], JsonManager.Instance.languageConfigure[747]);
        // The first delegate is the confirm action and the second the cancel action; both end by
        // hiding WarnningUI.
        WarnningStruct ws = new WarnningStruct(String.Empty,content , delegate()
        {                       
            GameSceneLeftTopUI.IsExit = true;
            // LeaveHandler runs before the game flags are set and already destroys this UI; the
            // statements after it only touch other singletons.
            LeaveHandler();
            NewGameManager.Instance.GameStarted = false;            
            NewGameManager.Instance.CanControlCue = false;
            NewGameManager.Instance.StopCalculateShotTime();
            NewGameManager.Instance.WaitPlayer = true;
            NewGameManager.Instance.GameOver = true;
            UIManager.Instance.StartCoroutine(BattleEndUI.WaitShowBattleEndUI());
            UIManager.Instance.Hide("WarnningUI");
        }, delegate() 
        {          
            UIManager.Instance.Hide("WarnningUI");
        });
        WarnningUI.AddWarnning(ws);
        Eventmanager.Instance.AddState(1 << 16);
    }

    public void LeaveHandler()
    {
        if (NewGameManager.Instance.PlayWithAI)
        {
            // Against AI the result is reported with the stored winner ID; otherwise an exit
            // request is sent through the room session.
            PlayerIODataBaseServerSessionManager.Instance.MyRoom.PlayWithAIResult(DataManager.Instance.winnerID);
        }
        else
        {
            PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqExitGame());
        }

        NewGameManager.Instance.GameStarted = false;
        AnalyticsManager.Instance.LogScreen("ExitBattle");
        Eventmanager.Instance.AddState(1 << 12);
        Eventmanager.Instance.AddState(1 << 18);
        Eventmanager.Instance.RemoveState(1 << 17);
        UIManager.Instance.DestroyUI("GiveUpBtnUI");
    }
}
