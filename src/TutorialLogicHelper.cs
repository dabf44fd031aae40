using System;
using UnityEngine;

/// <summary>
/// The tutorial's progress: how many of its steps the player has done, kept in PlayerPrefs for
/// each player. A screen reports a step done with ChangeToNextState. -1 means the progress is
/// not read yet.
/// </summary>
public class TutorialLogicHelper
{
    /// <summary>
    /// The steps in the order a new player meets them: opening a room in the lobby (6), then in
    /// the tutorial's match the angle slider (3) and the power bar (4).
    /// </summary>
    private static readonly int[] Steps = { 6, 3, 4 };

    /// <summary>
    /// All the steps are done: the tutorial is over.
    /// </summary>
    public static readonly int Finished = Steps.Length;

    private static TutorialLogicHelper _instance;
    public static TutorialLogicHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TutorialLogicHelper();
            }
            return _instance;
        }
    }

    public int TutorialState = -1;

    /// <summary>
    /// True while the player is in the tutorial; the first match found then is the tutorial's.
    /// </summary>
    public bool IsTutorial;

    private static string Key
    {
        get { return PlayerDataManager.Instance.currRoledata.serverID + "TutorialState"; }
    }

    /// <summary>
    /// Starts the tutorial over from its first step.
    /// </summary>
    public void ChangeToStart()
    {
        TutorialState = 0;
        PlayerPrefs.SetInt(Key, TutorialState);
    }

    /// <summary>
    /// Reads the player's step and, while the tutorial is not done, puts the player in it.
    /// </summary>
    public void CheckToStartTutorial()
    {
        if (TutorialState == -1)
        {
            TutorialState = PlayerPrefs.GetInt(Key, 0);
        }
        IsTutorial = TutorialState < Finished;
    }

    /// <summary>
    /// Step state is done: true when the player was in the tutorial at that step or before it,
    /// and the tutorial moves on to the step after it (saved when save is true).
    /// </summary>
    public bool ChangeToNextState(int state, bool save = true)
    {
        int done = Array.IndexOf(Steps, state) + 1;
        if (TutorialState < 0 || TutorialState >= done)
        {
            return false;
        }
        TutorialState = done;
        if (save)
        {
            PlayerPrefs.SetInt(Key, TutorialState);
        }
        return true;
    }
}
