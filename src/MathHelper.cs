using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Number and time formats and the level rules that the screens share: experience per level,
/// VIP and technology levels, what opens at a level, and the AI's level.
/// </summary>
public class MathHelper
{
    private static MathHelper _instance;
    public static MathHelper Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new MathHelper();
            }
            return _instance;
        }
    }

    public float Eps = 1e-5f;

    /// <summary>
    /// Set while the tutorial's match is played, which the AI plays at its top level.
    /// </summary>
    public bool ForceAIlevelMax;

    /// <summary>
    /// The seed of a shot's random numbers, set alike on both clients. Nothing on this client
    /// draws from it: the table's physics is deterministic.
    /// </summary>
    private long seed;

    public void setSeed(long seed)
    {
        this.seed = seed;
    }

    /// <summary>
    /// The AI's level from 1 to 10: the one chosen in the settings, or 10 in the tutorial.
    /// </summary>
    public int GetAILevel()
    {
        if (ForceAIlevelMax)
        {
            return 10;
        }
        return Mathf.Clamp(PlayerPrefs.GetInt("AILevel") + 1, 1, 10);
    }

    /// <summary>
    /// The experience a player has in all on reaching the level after this one; 0 for level 0.
    /// </summary>
    public long GetExpByLevel(int level)
    {
        return level <= 0 ? 0 : 50L * level * (level + 1);
    }

    /// <summary>
    /// The VIP level from 1 up for the VIP points.
    /// </summary>
    public int GetVipLevel(uint points)
    {
        int level = 0;
        foreach (VIPConfigure configure in JsonManager.Instance.vipConfigure)
        {
            if (points >= configure.NeedPoint)
            {
                level++;
            }
        }
        return Mathf.Max(level, 1);
    }

    /// <summary>
    /// The level of a technology track: the last level whose points the player has reached.
    /// </summary>
    public int CalculateTechLevel(TechnologyConfigure configure, int points)
    {
        int level = 0;
        for (int i = 1; i < configure.NeedPoints.Length; i++)
        {
            if (points >= configure.NeedPoints[i])
            {
                level = i;
            }
        }
        return level;
    }

    /// <summary>
    /// The effect of each technology track at the player's level.
    /// </summary>
    public void CalculateTechAddition(RoleTechAssets techAssets, ref float force, ref float aim, ref float trace, ref float spin, ref float times, ref float exp, ref float chip)
    {
        List<TechnologyConfigure> tracks = JsonManager.Instance.technologyConfigure;
        force = tracks[0].Effect[CalculateTechLevel(tracks[0], techAssets.Force)];
        aim = tracks[1].Effect[CalculateTechLevel(tracks[1], techAssets.Aim)];
        spin = tracks[2].Effect[CalculateTechLevel(tracks[2], techAssets.Spin)];
        trace = tracks[3].Effect[CalculateTechLevel(tracks[3], techAssets.Trace)];
        times = tracks[4].Effect[CalculateTechLevel(tracks[4], techAssets.Time)];
        exp = tracks[5].Effect[CalculateTechLevel(tracks[5], techAssets.Exp)];
        chip = tracks[6].Effect[CalculateTechLevel(tracks[6], techAssets.Coins)];
    }

    /// <summary>
    /// The cues that open at this level.
    /// </summary>
    public List<CueConfigure> findCuesWithLevel(int level)
    {
        return JsonManager.Instance.cueConfigure.FindAll(c => c.OpenLevel == level);
    }

    /// <summary>
    /// The 8 ball rooms that open at this level.
    /// </summary>
    public List<SingleRoomUIInfoConfigure> FindStageWithLevel(int level)
    {
        return JsonManager.Instance.singleRoomConfigure8Ball.FindAll(r => r.Level == level);
    }

    /// <summary>
    /// The sprite of a cue's quality.
    /// </summary>
    public string GetCuesLevel(int cueID)
    {
        CueConfigure configure = JsonManager.Instance.findCueByID(cueID);
        return "cuelevel" + (configure == null ? cuesquality.White : configure.Color);
    }

    /// <summary>
    /// The order of magnitude of a number of coins, 0 for none.
    /// </summary>
    public int log10(long coins)
    {
        return coins <= 0 ? 0 : (int)Math.Log10(coins);
    }

    /// <summary>
    /// 1234567 as "1,234,567".
    /// </summary>
    public string Get888Comma888FormatString(long value)
    {
        return value.ToString("#,0", System.Globalization.CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Coins in short: 999, 12.3K, 4.5M, 6.7B.
    /// </summary>
    public string SetCoinsShow(long coins)
    {
        if (coins >= 1000000000)
        {
            return (coins / 1000000000f).ToString("0.#") + "B";
        }
        if (coins >= 1000000)
        {
            return (coins / 1000000f).ToString("0.#") + "M";
        }
        if (coins >= 1000)
        {
            return (coins / 1000f).ToString("0.#") + "K";
        }
        return coins.ToString();
    }

    /// <summary>
    /// Time left as "hh:mm:ss", or empty once it has run out.
    /// </summary>
    public string Countdown(TimeSpan left)
    {
        if (left.Ticks <= 0)
        {
            return string.Empty;
        }
        return string.Format("{0:00}:{1:00}:{2:00}", (int)left.TotalHours, left.Minutes, left.Seconds);
    }

    /// <summary>
    /// Time left as "hh:mm", or empty once it has run out.
    /// </summary>
    public string CountdownTwo(TimeSpan left)
    {
        if (left.Ticks <= 0)
        {
            return string.Empty;
        }
        return string.Format("{0:00}:{1:00}", (int)left.TotalHours, left.Minutes);
    }

    /// <summary>
    /// Time left as "2d 03:04:05", without the days when under one.
    /// </summary>
    public string GetTimeString(TimeSpan left)
    {
        if (left.Ticks <= 0)
        {
            left = TimeSpan.Zero;
        }
        string time = string.Format("{0:00}:{1:00}:{2:00}", left.Hours, left.Minutes, left.Seconds);
        return left.Days > 0 ? left.Days + "d " + time : time;
    }
}
