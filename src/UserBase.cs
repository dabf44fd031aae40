using System;
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// A player's profile: name, picture, country, level and experience, VIP points, the cue in use,
/// the level gifts opened and the weekly winnings of the rankings.
/// </summary>
public class UserBase : PlayerAssets
{
    public string NickName = string.Empty;
    public string IconUrl = string.Empty;
    public string Country = string.Empty;
    public Texture2D countryIcon;
    public int Level = 1;
    public long Exp;
    public uint Vip;
    public int UsingCue = 400;

    /// <summary>
    /// Bit n is set once level gift n has been opened.
    /// </summary>
    public int LevelGiftMask;

    /// <summary>
    /// Whether the profile is bound to Facebook.
    /// </summary>
    public bool Fb;

    public bool PurchasedUser;

    /// <summary>
    /// The week numbers the two weekly winnings belong to, and the weeks whose world and country
    /// rewards were taken.
    /// </summary>
    public int Week1;
    public int Week2;
    public long Winnings1;
    public long Winnings2;
    public int GotWeek;
    public int GotCountryWeek;

    public void Load(string serverID, Action success, Callback<PlayerIOError> error, bool reload)
    {
        Load(serverID, success, error);
    }

    protected override void Read(DatabaseObject data)
    {
        NickName = data.GetString("NickName", string.Empty);
        IconUrl = data.GetString("IconUrl", string.Empty);
        Country = data.GetString("Country", string.Empty);
        Level = data.GetInt("Level", 1);
        Exp = data.GetLong("Exp", 0);
        Vip = data.GetUInt("Vip", 0);
        UsingCue = data.GetInt("UsingCue", 400);
        LevelGiftMask = data.GetInt("LevelGiftMask", 0);
        Fb = data.GetBool("Fb", false);
        PurchasedUser = data.GetBool("PurchasedUser", false);
        Week1 = data.GetInt("Week1", 0);
        Week2 = data.GetInt("Week2", 0);
        Winnings1 = data.GetLong("Winnings1", 0);
        Winnings2 = data.GetLong("Winnings2", 0);
        GotWeek = data.GetInt("GotWeek", 0);
        GotCountryWeek = data.GetInt("GotCountryWeek", 0);
    }

    /// <summary>
    /// Forgets the profile of the player who logged out.
    /// </summary>
    public void ClearUserBase()
    {
        NickName = string.Empty;
        IconUrl = string.Empty;
        Country = string.Empty;
        countryIcon = null;
        Level = 1;
        Exp = 0;
        Vip = 0;
        UsingCue = 400;
        LevelGiftMask = 0;
        Fb = false;
        PurchasedUser = false;
        Week1 = Week2 = GotWeek = GotCountryWeek = 0;
        Winnings1 = Winnings2 = 0;
    }
}
