/*
 * Draws a knockout bracket for player indices 0 to 7 and keeps each slot's status label current.
 * Start reads the shared match results, hides slots whose two sides carry the same index, and
 * replays each recorded result in order. For each result, ShowWinnerUI marks the winner and loser
 * and caches the winner's name, level and index in fields. MatchRoleUIPosChange then copies that
 * cached winner into the next slot, so the two must be called as a pair, in that order. Update
 * rewrites every slot's label each frame and uses Countdown for undecided matches. Timing starts
 * the countdown.
 */
using PlayerIOClient;
using UnityEngine;

public class MultiplayerMatchUI : BaseUI
{
    public TweenPosition matchUIShowTweenPos;
    public TweenPosition matchUIHideTweenPos;

    /// <summary>
    /// One entry per bracket slot, indexed like the arrays below: slots 0-3 are first-round
    /// matches, 4-5 the next round and 6 the final.
    /// </summary>
    public MultiplayerMatchInfo[] multiplayerMatchInfo;

    /// <summary>
    /// Winner details cached by ShowWinnerUI and read by MatchRoleUIPosChange.
    /// </summary>
    private string roleName;
    private string roleLevel;
    private int roleIndex;

    /// <summary>
    /// Inclusive range of player indices that can meet in each match slot; e.g. slot 4 covers
    /// players 0-3 and slot 5 covers 4-7. The final, slot 6, has no entry.
    /// </summary>
    private int[] leftMatchPos = { 0, 2, 4, 6, 0, 4 };
    private int[] rightMatchPos = { 1, 3, 5, 7, 3, 7 };

    /// <summary>
    /// Gives the slot that the winner of slot i moves into. The next array says which side of that
    /// slot they take: 1 for role1, 2 for role2. For example, slot 2's winner (players 4-5) becomes
    /// role1 of slot 5, and slot 3's winner becomes role2 of slot 5.
    /// </summary>
    private int[] nextMatch = { 4, 4, 5, 5, 6, 6 };
    private int[] nextRoleInfo = { 1, 2, 1, 2, 1, 2 };

    MultiplayerMatchAssets multip;
    /// <summary>
    /// Set by Timing. Until then, Countdown leaves the local player's label unchanged.
    /// </summary>
    bool timing = false;
    float countdownNum;
    /// <summary>
    /// Start time of the countdown, where -1 means not started yet. One value is shared by all
    /// slots.
    /// </summary>
    float lastTime = -1;
    void Start()
    {
        multip = DataManager.Instance.MatchAssets;
        lastTime = -1;
        for (int i = 0; i < multiplayerMatchInfo.Length; i++)
        {
            // A slot whose two sides share an index is hidden here and labelled Final by Update.
            // Once MatchRoleUIPosChange fills one side, the indices differ and the label reads
            // Awaiting players until the other side arrives.
            if (multiplayerMatchInfo[i].matchRole1Info.index != multiplayerMatchInfo[i].matchRole2Info.index)
            {
                multiplayerMatchInfo[i].matchRole1Info.Init();
                multiplayerMatchInfo[i].matchRole2Info.Init();
            }
            else
            {
                multiplayerMatchInfo[i].matchRole1Info.gameObject.SetActive(false);
                multiplayerMatchInfo[i].matchRole2Info.gameObject.SetActive(false);
            }            
        }
        // Results are replayed in list order, with winnerList[i] and loserList[i] forming one
        // match. Earlier rounds must come first, or later slots have no players to receive.
        for (int i = 0; i < multip.winnerList.Count; i++)
        {
            if (multip.winnerList.Count > 0)
            {
                ShowWinnerUI(multip.winnerList[i], multip.loserList[i]);
                MatchRoleUIPosChange(multip.winnerList[i], multip.loserList[i]);
            }
        }
    }

    void Update()
    {
        // For each slot, every frame: equal indices show Final, and a missing side shows Awaiting
        // players. A pair found in the results shows the winner's name; otherwise Countdown
        // decides the label.
        for (int i = 0; i < multiplayerMatchInfo.Length; i++)
        {
            if (multiplayerMatchInfo[i].matchRole1Info.index != multiplayerMatchInfo[i].matchRole2Info.index)
            {
                if (multiplayerMatchInfo[i].matchRole1Info.gameObject.activeSelf &&
                    multiplayerMatchInfo[i].matchRole2Info.gameObject.activeSelf)
                {
                    if (multip.winnerList.Count > 0)
                    {
                        for (int j = 0; j < multip.winnerList.Count; j++)
                        {
                            // The pair counts as decided when one side is anywhere in winnerList
                            // and the other anywhere in loserList. The inner checks then find the
                            // entry j for this exact pair and pick that winner's name.
                            if ((multip.winnerList.Contains(multiplayerMatchInfo[i].matchRole1Info.index) && multip.loserList.Contains(multiplayerMatchInfo[i].matchRole2Info.index)) ||
                                (multip.winnerList.Contains(multiplayerMatchInfo[i].matchRole2Info.index) && multip.loserList.Contains(multiplayerMatchInfo[i].matchRole1Info.index)))
                            {
                                if (multiplayerMatchInfo[i].matchRole1Info.index == multip.winnerList[j] &&
                                multiplayerMatchInfo[i].matchRole2Info.index == multip.loserList[j])
                                {
                                    multiplayerMatchInfo[i].info.text = multiplayerMatchInfo[i].role1name;
                                }
                                else if (multiplayerMatchInfo[i].matchRole1Info.index == multip.loserList[j] &&
                                        multiplayerMatchInfo[i].matchRole2Info.index == multip.winnerList[j])
                                {
                                    multiplayerMatchInfo[i].info.text = multiplayerMatchInfo[i].role2name;
                                }
                            }
                            else
                            {
                                // Reached once per result entry while the pair is undecided, so
                                // Countdown can run several times for one slot in a frame.
                                Countdown(multip.playerList[multiplayerMatchInfo[i].matchRole1Info.index].serverID,
                                    multip.playerList[multiplayerMatchInfo[i].matchRole2Info.index].serverID,
                                    multiplayerMatchInfo[i].info);
                            }
                        }
                    }
                    else
                    {
                        Countdown(multip.playerList[multiplayerMatchInfo[i].matchRole1Info.index].serverID,
                            multip.playerList[multiplayerMatchInfo[i].matchRole2Info.index].serverID,
                            multiplayerMatchInfo[i].info);
                    }
                }
                else
                {
                    multiplayerMatchInfo[i].info.text = "Awaiting players";
                }
            }
            else
            {
                multiplayerMatchInfo[i].info.text = "Final";
            }
        }
    }

    public void Countdown(string role1id, string role2id, UILabel info)
    {
        // Only the match holding the local player counts down. Every other undecided match reads
        // Match in Progress.
        if (role1id == PlayerDataManager.Instance.currRoledata.serverID || 
            role2id == PlayerDataManager.Instance.currRoledata.serverID)
        {
            if (timing)
            {
                // The first call after Timing stamps the start time. Because lastTime is shared,
                // every later slot reuses that same start.
                if (lastTime < 0)
                {
                    lastTime = Time.time;
                    countdownNum = 4;
                }
                // Whole seconds left, truncated. For example, 1.3 s after the start gives (int)2.7
                // = 2, shown as Starting 2. From 4 s on, the label reads Starting..
                int sub = (int)(countdownNum - (Time.time - lastTime));
                if (sub <= 0)
                {
                    info.text = "Starting..";
                }
                else
                {
                    info.text = "Starting " + sub;
                }
            }
        }
        else
        {
            info.text = "Match in Progress";
        }
    }

    public override void Show()
    {
        matchUIShowTweenPos.PlayForward();
    }

    public override void Hide()
    {
        // Besides playing the hide tween, brings back the main screen panels and hides
        // MainCenter2DUI.
        matchUIHideTweenPos.PlayForward();
        UIManager.Instance.Show("MainMultiplayerMatch3DUI");
        UIManager.Instance.Show("MainRightTopUI");
        UIManager.Instance.Show("MainLeftTopUI");
        UIManager.Instance.Show("MainLeftBottomUI");
        UIManager.Instance.Hide("MainCenter2DUI");
    }

    public void OnPressBackHandler()
    {
        UIManager.Instance.Hide("MultiplayerMatchUI");
    }

    /// <summary>
    /// Destroys the panel by name. Hide by itself only plays the tween.
    /// </summary>
    public void PlayHideOutFinished()
    {
        UIManager.Instance.DestroyUI("MultiplayerMatchUI");
    }

    public void Timing()
    {
        timing = true;
    }

    public void ShowWinnerUI(int winnerindex, int loserindex)
    {
        // Searches every slot except the last for one whose range holds both players. For example,
        // winner 2 and loser 0 skip slot 0 (0-1) and slot 1 (2-3) and land in slot 4 (0-3).
        for (int i = 0; i < multiplayerMatchInfo.Length - 1; i++)
        {
            if (winnerindex <= rightMatchPos[i] && winnerindex >= leftMatchPos[i] &&
                loserindex <= rightMatchPos[i] && loserindex >= leftMatchPos[i])
            {
                // Role1's index decides which side won: if it equals the winner, role1 won; if it
                // equals the loser, role2 won. If it matches neither, the search moves on to the
                // next slot in range.
                if (multiplayerMatchInfo[i].matchRole1Info.index == winnerindex)
                {
                    roleName = multiplayerMatchInfo[i].role1name;
                    roleLevel = multiplayerMatchInfo[i].matchRole1Info.roleLevel.text.ToString();
                    roleIndex = multiplayerMatchInfo[i].matchRole1Info.index;
                    multiplayerMatchInfo[i].matchRole1Info.roleCup.gameObject.SetActive(true);
                    multiplayerMatchInfo[i].matchRole2Info.roleMask.gameObject.SetActive(true);
                    break;
                }
                else if (multiplayerMatchInfo[i].matchRole1Info.index == loserindex)
                {
                    roleName = multiplayerMatchInfo[i].role2name;
                    roleLevel = multiplayerMatchInfo[i].matchRole2Info.roleLevel.text.ToString();
                    roleIndex = multiplayerMatchInfo[i].matchRole2Info.index;
                    multiplayerMatchInfo[i].matchRole1Info.roleMask.gameObject.SetActive(true);
                    multiplayerMatchInfo[i].matchRole2Info.roleCup.gameObject.SetActive(true);
                    break;
                }
            }
        }
    }

    public void MatchRoleUIPosChange(int winnerIndex, int loserIndex)
    {
        // Takes the first slot whose range holds both players, as ShowWinnerUI does, but stops
        // there whether or not a side matched. For example, winner 5 and loser 4 match slot 2
        // before slot 5, so the winner moves into role1 of slot 5.
        for (int i = 0; i < multiplayerMatchInfo.Length - 1; i++)
        {
            if (winnerIndex <= rightMatchPos[i] && winnerIndex >= leftMatchPos[i] &&
                loserIndex <= rightMatchPos[i] && loserIndex >= leftMatchPos[i])
            {
                if (nextRoleInfo[i] == 1)
                {
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.roleName.text = roleName;
                    multiplayerMatchInfo[nextMatch[i]].role1name = roleName;
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.roleLevel.text = roleLevel;
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.index = roleIndex;
                    // Clears any cup, frame or mask left from an earlier state, then shows the
                    // side. The frame is turned back on only for the local player.
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.roleCup.gameObject.SetActive(false);
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.roleFarme.gameObject.SetActive(false);
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.roleMask.gameObject.SetActive(false);
                    multiplayerMatchInfo[nextMatch[i]].matchRole1Info.gameObject.SetActive(true);
                    if (multip.playerList[roleIndex].serverID == PlayerDataManager.Instance.currRoledata.serverID)
                    {
                        multiplayerMatchInfo[nextMatch[i]].matchRole1Info.roleFarme.gameObject.SetActive(true);
                    }
                }
                else
                {
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.roleName.text = roleName;
                    multiplayerMatchInfo[nextMatch[i]].role2name = roleName;
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.roleLevel.text = roleLevel;
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.index = roleIndex;
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.roleCup.gameObject.SetActive(false);
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.roleFarme.gameObject.SetActive(false);
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.roleMask.gameObject.SetActive(false);
                    multiplayerMatchInfo[nextMatch[i]].matchRole2Info.gameObject.SetActive(true);
                    if (multip.playerList[roleIndex].serverID == PlayerDataManager.Instance.currRoledata.serverID)
                    {
                        multiplayerMatchInfo[nextMatch[i]].matchRole2Info.roleFarme.gameObject.SetActive(true);
                    }
                }
                break;
            }
        }
    }
}
