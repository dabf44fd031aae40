using System;
using System.Collections;
using System.Collections.Generic;
using PlayerIOClient;
using UnityEngine;

/// <summary>
/// The time-limited cues: cues given for a number of minutes (LifeTime above 0), the free ones
/// the player may claim once, and the half-price offer of an expired one, which runs for a day
/// after the cue's time is over. The lists are read from the player's cues; a cue leaves the
/// usable ones once a screen sees its time is over.
/// </summary>
public class NewTimeLimitCue
{
    private static NewTimeLimitCue _instance;
    public static NewTimeLimitCue Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new NewTimeLimitCue();
            }
            return _instance;
        }
    }

    /// <summary>
    /// How long the half-price offer of an expired cue runs.
    /// </summary>
    private static readonly TimeSpan OfferTime = TimeSpan.FromDays(1);

    /// <summary>
    /// Free cues claimed this session whose claim the server has not confirmed yet.
    /// </summary>
    private readonly List<int> claiming = new List<int>();

    /// <summary>
    /// Cues bought this session.
    /// </summary>
    private readonly List<int> bought = new List<int>();

    /// <summary>
    /// The time-limited cues seen to be over this session.
    /// </summary>
    private readonly HashSet<CueAsset> over = new HashSet<CueAsset>();

    private static List<CueAsset> PlayerCues
    {
        get { return PlayerDataManager.Instance.currRoledata.playerCuesAssets.CuesList; }
    }

    private static DateTime EndOf(CueAsset cue)
    {
        return cue.GotTime.AddMinutes(cue.LifeTime);
    }

    /// <summary>
    /// The cues the player can use now: the bought ones and the time-limited ones still running.
    /// </summary>
    public List<CueAsset> MyCueList
    {
        get
        {
            List<CueAsset> list = new List<CueAsset>();
            foreach (CueAsset cue in PlayerCues)
            {
                if (cue.LifeTime <= 0 || EndOf(cue) > TimeManager.Instance.ServerTime)
                {
                    list.Add(cue);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// The time-limited cues not yet seen to be over: the screens that count a cue's time down
    /// call WhenCueLiftTimeIsOver when it reaches nothing.
    /// </summary>
    public List<CueAsset> TimeLimitCueListCanUse
    {
        get
        {
            List<CueAsset> list = new List<CueAsset>();
            foreach (CueAsset cue in PlayerCues)
            {
                if (cue.LifeTime > 0 && !over.Contains(cue))
                {
                    list.Add(cue);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// The time-limited cues seen to be over.
    /// </summary>
    public List<CueAsset> ExpiredCue
    {
        get { return PlayerCues.FindAll(c => over.Contains(c)); }
    }

    /// <summary>
    /// The expired cues offered at half price: their offer still runs and the player has not
    /// bought them.
    /// </summary>
    public List<CueAsset> HalfPriseCueList
    {
        get
        {
            List<CueAsset> list = new List<CueAsset>();
            foreach (CueAsset cue in ExpiredCue)
            {
                if (EndOf(cue) + OfferTime > TimeManager.Instance.ServerTime && !CheckCueIsBuy(cue.Id) && !list.Exists(c => c.Id == cue.Id))
                {
                    list.Add(cue);
                }
            }
            return list;
        }
    }

    /// <summary>
    /// A new session starts: no claim is waiting and no cue is seen over yet. Once the player's
    /// cues have arrived the top bar may show the time-limited offers.
    /// </summary>
    public void ClearAlllist()
    {
        claiming.Clear();
        bought.Clear();
        over.Clear();
        MainRightTopUI.IsCuesDataLoadFinish = false;
        UIManager.Instance.StartCoroutine(WaitCuesLoaded());
    }

    private IEnumerator WaitCuesLoaded()
    {
        bool loaded = false;
        DataManager.Instance.Client.BigDB.Load("PlayerCuesAssets", PlayerDataManager.Instance.currRoledata.serverID, delegate (DatabaseObject result)
        {
            loaded = true;
        }, delegate (PlayerIOError error)
        {
            loaded = true;
        });
        while (!loaded)
        {
            yield return null;
        }
        // The login's own load of the player's cues, asked for after this one, has answered by
        // the next frame.
        yield return null;
        MainRightTopUI.IsCuesDataLoadFinish = true;
        if (UIManager.Instance.ContainsUI("MainRightTopUI"))
        {
            (UIManager.Instance.GetUI("MainRightTopUI") as MainRightTopUI).RefreshUI();
        }
    }

    /// <summary>
    /// Whether the player has bought the cue: owns it for good, or bought it this session.
    /// </summary>
    public bool CheckCueIsBuy(int cueId)
    {
        return bought.Contains(cueId) || PlayerCues.Exists(c => c.Id == cueId && c.LifeTime <= 0);
    }

    /// <summary>
    /// Whether the player may use the cue now, bought or time-limited.
    /// </summary>
    public bool MarkICanUseThisCue(int cueId)
    {
        return MyCueList.Exists(c => c.Id == cueId);
    }

    public bool IsHalfPriseCue(int cueId)
    {
        return HalfPriseCueList.Exists(c => c.Id == cueId);
    }

    /// <summary>
    /// Whether the free time-limited cue has been claimed already: the player has held it, or a
    /// claim of it is on its way.
    /// </summary>
    public bool MarkCueUsed(CueAsset cue)
    {
        return cue != null && (claiming.Contains(cue.Id) || PlayerCues.Exists(c => c.Id == cue.Id && c.LifeTime > 0));
    }

    /// <summary>
    /// Claims a free time-limited cue from the server, once.
    /// </summary>
    public void OnPressUseBtn(CueAsset cue)
    {
        if (MarkCueUsed(cue))
        {
            return;
        }
        claiming.Add(cue.Id);
        PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqGetLifeTimeLimitCue(cue.Id, cue.LifeTime));
    }

    /// <summary>
    /// Buys the cue at its half price from the server.
    /// </summary>
    public void OnPressBuyBtn(int cueId)
    {
        PlayerIODataBaseServerSessionManager.Instance.SendMsg(new Protocol.ReqBuyLifeTimeLimitCue(cueId));
    }

    /// <summary>
    /// The server gave a claimed time-limited cue; it is in the player's cues already.
    /// </summary>
    public void WhenGetTimeLimitCue(CueAsset cue)
    {
        claiming.Remove(cue.Id);
    }

    /// <summary>
    /// The player bought a cue or got it as a reward: its offer ends, and when it is for good
    /// its expired time-limited copies are dropped.
    /// </summary>
    public void WhenBuyCue(CueAsset cue)
    {
        if (!bought.Contains(cue.Id))
        {
            bought.Add(cue.Id);
        }
        if (cue.LifeTime <= 0)
        {
            PlayerCues.RemoveAll(c => c.Id == cue.Id && c.LifeTime > 0 && EndOf(c) <= TimeManager.Instance.ServerTime);
        }
    }

    /// <summary>
    /// A time-limited cue's time is over: it goes to the expired cues, and its half-price offer
    /// starts.
    /// </summary>
    public void WhenCueLiftTimeIsOver(CueAsset cue)
    {
        over.Add(cue);
    }

    /// <summary>
    /// The half-price offer shown has run out: another one still running is picked.
    /// </summary>
    public void WhenBuyLimitCueTimeIsOver()
    {
        if (PopupBestOfferUI.HalfPriceCueId != -1 && !IsHalfPriseCue(PopupBestOfferUI.HalfPriceCueId))
        {
            PopupBestOfferUI.HalfPriceCueId = -1;
            PopupBestOfferUI.HalfPricCue();
        }
    }

    /// <summary>
    /// Time left of a time-limited cue.
    /// </summary>
    public TimeSpan CueLifeTimeCountDown(CueAsset cue)
    {
        return EndOf(cue) - TimeManager.Instance.ServerTime;
    }

    /// <summary>
    /// Time left of the half-price offer of the cue; none when it has no offer.
    /// </summary>
    public TimeSpan BuyTimeLimitCueCounterDown(int cueId)
    {
        CueAsset cue = HalfPriseCueList.Find(c => c.Id == cueId);
        if (cue == null)
        {
            return TimeSpan.Zero;
        }
        return EndOf(cue) + OfferTime - TimeManager.Instance.ServerTime;
    }

    /// <summary>
    /// Time left of a day that began at start.
    /// </summary>
    public TimeSpan OneDayCountDown(DateTime start)
    {
        return start.AddDays(1) - TimeManager.Instance.ServerTime;
    }
}
