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
    /// The player's picture, once loaded.
    /// </summary>
    public Texture2D userIcon;

    /// <summary>
    /// The built-in picture, under Resources/Texture, for a player who has no picture of their
    /// own; the picture names "M1" and "M2" are built in too.
    /// </summary>
    public string GetPlayerHead(string iconUrl)
    {
        return "Head/" + (string.IsNullOrEmpty(iconUrl) || iconUrl.Equals("X") ? "X" : iconUrl);
    }

    /// <summary>
    /// Hands the player's picture to done: downloaded for a web address, trying up to tries
    /// times, else the built-in one.
    /// </summary>
    public void LoadIcon(string iconUrl, Action<Texture2D> done, float tries = 1)
    {
        if (!string.IsNullOrEmpty(iconUrl) && iconUrl.StartsWith("http"))
        {
            UIManager.Instance.StartCoroutine(Download(iconUrl, done, tries));
        }
        else
        {
            done(Resources.Load<Texture2D>("Texture/" + GetPlayerHead(iconUrl)));
        }
    }

    private IEnumerator Download(string url, Action<Texture2D> done, float tries)
    {
        for (int i = 0; i < tries; i++)
        {
            WWW www = new WWW(url);
            yield return www;
            if (string.IsNullOrEmpty(www.error))
            {
                done(www.texture);
                yield break;
            }
        }
        done(Resources.Load<Texture2D>("Texture/" + GetPlayerHead(string.Empty)));
    }
}
