using System;
using UnityEngine;

/// <summary>
/// The server's clock, taken from the server when it arrives and running on with the game's time,
/// and the time the player last took free coins.
/// </summary>
public class TimeManager
{
    private static TimeManager _instance;
    public static TimeManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new TimeManager();
            }
            return _instance;
        }
    }

    private DateTime serverTime = DateTime.Now;
    private float serverTimeAt;
    private DateTime freeTime = DateTime.MinValue;

    public DateTime ServerTime
    {
        get
        {
            return serverTime.AddSeconds(Time.realtimeSinceStartup - serverTimeAt);
        }
        set
        {
            serverTime = value;
            serverTimeAt = Time.realtimeSinceStartup;
        }
    }

    /// <summary>
    /// Free coins can be taken again 8 hours after this time.
    /// </summary>
    public DateTime FreeTime
    {
        get
        {
            return freeTime;
        }
        set
        {
            freeTime = value;
            FreeTimeIsInited = true;
        }
    }

    public bool FreeTimeIsInited { get; private set; }

    public TimeSpan GetFreeCoinsDeltaTime()
    {
        return ServerTime - FreeTime;
    }
}
