using UnityEngine;

/// <summary>
/// The tutorial's progress: the step the player has reached, kept in PlayerPrefs for each
/// player. Steps are numbered from 0, the start; a screen reports a step done with
/// ChangeToNextState. -1 means the step is not read yet.
/// </summary>
public class TutorialLogicHelper
{
    /// <summary>
    /// The step after the last one: the tutorial is done.
    /// </summary>
    public const int Finished = 7;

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
        if (TutorialState < 0 || TutorialState > state)
        {
            return false;
        }
        TutorialState = state + 1;
        if (save)
        {
            PlayerPrefs.SetInt(Key, TutorialState);
        }
        return true;
    }
}
