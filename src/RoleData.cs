using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// A player as the client knows them: server id, profile and assets.
/// </summary>
public class RoleData
{
    public string serverID = string.Empty;
    public UserBase userbase = new UserBase();
    public PlayerCoinsAssets playerCoinsAssets = new PlayerCoinsAssets();
    public PlayerCuesAssets playerCuesAssets = new PlayerCuesAssets();
    public PlayerContestAssets playerContestAssets = new PlayerContestAssets();
    public PlayerTechAssets playerTechAssets = new PlayerTechAssets();

    /// <summary>
    /// The built-in picture, under Resources/Texture, for a player who has no picture of their
    /// own; the picture names "M1" and "M2" are built in too.
    /// </summary>
    public string GetPlayerHead(string iconUrl)
    {
        return "Head/" + (string.IsNullOrEmpty(iconUrl) || iconUrl.Equals("X") ? "X" : iconUrl);
    }

    /// <summary>
    /// The player's picture, once LoadIcon has got it.
    /// </summary>
    public Texture2D userIcon;

    /// <summary>
    /// Hands the player's picture to done: downloaded for a web address, giving up after timeOut
    /// seconds (never, when negative) for the built-in one; else the built-in one.
    /// </summary>
    public void LoadIcon(string iconUrl, Action<Texture2D> done, float timeOut = -1f)
    {
        if (!string.IsNullOrEmpty(iconUrl) && iconUrl.StartsWith("http"))
        {
            UIManager.Instance.StartCoroutine(Download(iconUrl, done, timeOut));
        }
        else
        {
            Got(Resources.Load<Texture2D>("Texture/" + GetPlayerHead(iconUrl)), done);
        }
    }

    private IEnumerator Download(string url, Action<Texture2D> done, float timeOut)
    {
        WWW www = new WWW(url);
        float start = Time.time;
        while (!www.isDone && (timeOut < 0 || Time.time - start < timeOut))
        {
            yield return null;
        }
        if (www.isDone && string.IsNullOrEmpty(www.error))
        {
            Got(www.texture, done);
        }
        else
        {
            Got(Resources.Load<Texture2D>("Texture/" + GetPlayerHead(string.Empty)), done);
        }
    }

    private void Got(Texture2D icon, Action<Texture2D> done)
    {
        userIcon = icon;
        done(icon);
    }
}
