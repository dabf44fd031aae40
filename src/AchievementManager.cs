using System;
using System.Linq;
using PlayerIOClient;

/// <summary>
/// The player's achievements: the per-match conditions of the match achievements, progress sent
/// to the PlayerIO achievements, and the texts of an achievement. An achievement's Title is a
/// language index, optionally followed by "&amp;" and more; its Description is a language index,
/// "&amp;" the VIP points it gives, then "&amp;" each value the text is formatted with.
/// </summary>
public class AchievementManager
{
    private static AchievementManager _instance;
    public static AchievementManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new AchievementManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// The player has made no foul in the match.
    /// </summary>
    public bool CarefulGame;

    /// <summary>
    /// The player potted a ball with a power shot, one of PowerForce or more.
    /// </summary>
    public bool PowerGame;

    public const float PowerForce = 0.9f;

    /// <summary>
    /// The player potted the black after it hit a cushion.
    /// </summary>
    public bool CushionBlack;

    /// <summary>
    /// Whether the match being played was rejoined after a disconnect.
    /// </summary>
    public bool Reconnected;

    /// <summary>
    /// A match starts: none of its conditions is met yet.
    /// </summary>
    public void InitPerGame(bool reconnect = false)
    {
        Reconnected = reconnect;
        CarefulGame = true;
        PowerGame = false;
        CushionBlack = false;
        InitPerShot();
    }

    /// <summary>
    /// A turn starts: when the shot before it was a foul and the turn passed from the player, the
    /// foul was the player's.
    /// </summary>
    public void InitPerShot()
    {
        if (!NewGameManager.Instance.IsObeyRules && !DataManager.Instance.IsMyTurn)
        {
            CarefulGame = false;
        }
    }

    /// <summary>
    /// Adds to the player's progress on an achievement: the server counts it (and tells when the
    /// achievement is reached), then the player's list of achievements is read again.
    /// </summary>
    public void AddAchievementsProgress(string id, int value)
    {
        // An offline game is the client's alone: the server counts none of it.
        GameType type = DataManager.Instance.GameType;
        if (DataManager.Instance.LoginState == LoginType.Offline || DataManager.Instance.Client == null
            || type == GameType.Offline8Ball || type == GameType.OfflineSnooker || type == GameType.OffLineSidePocket)
        {
            return;
        }
        PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqAddAchievementsProgress(id, value));
        DataManager.Instance.Client.Achievements.Refresh(delegate ()
        {
            PopUpAchievementUI.GetVipPoint();
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("Achievement " + id + ": " + error.Message);
        });
    }

    /// <summary>
    /// The text of an achievement's title or description: the language entry its first part
    /// names, formatted with the values after the VIP points.
    /// </summary>
    public string FormatLanguage(string text)
    {
        string[] parts = text.Split('&');
        int index;
        string format = parts[0];
        if (int.TryParse(parts[0], out index) && JsonManager.Instance.languageConfigure.ContainsKey(index))
        {
            format = JsonManager.Instance.languageConfigure[index];
        }
        return string.Format(format, parts.Skip(2).ToArray<object>());
    }

    /// <summary>
    /// The VIP points an achievement gives, read from its description; "0" when it names none.
    /// </summary>
    public string GetVIPpoints(string description)
    {
        string[] parts = description.Split('&');
        int points;
        return parts.Length > 1 && int.TryParse(parts[1], out points) ? points.ToString() : "0";
    }
}
