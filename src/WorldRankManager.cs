using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The weekly rankings of winnings, in the world and in the player's country, and their rewards.
/// Weeks start on Monday and are numbered from the week of 1 January 2001, which is week 1.
/// The server keeps the rankings in BigDB: table "WorldRank" under the week's number, and table
/// "CountryRank" under the country's code, "_" and the week's number, each with the players'
/// server ids in rank order in "List"; a ranking's rows are those players' UserBase objects.
/// The rewards are in table "RankReward", objects "World" and "Country": in "List" one
/// AssetStruct string a rank, from the first.
/// </summary>
public class WorldRankManager
{
    private static readonly DateTime FirstWeek = new DateTime(2001, 1, 1);

    private static WorldRankManager _instance;
    public static WorldRankManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new WorldRankManager();
            }
            return _instance;
        }
    }

    public List<DatabaseObject> GetThisWeekWorldRankData = new List<DatabaseObject>();
    public List<DatabaseObject> GetLastWeekWorldRankData = new List<DatabaseObject>();
    public List<DatabaseObject> GetThisWeekCountryRankData = new List<DatabaseObject>();
    public List<DatabaseObject> GetLastWeekCountryRankData = new List<DatabaseObject>();

    public List<AssetStruct> RewardWorldList = new List<AssetStruct>();
    public List<AssetStruct> RewardCountryList = new List<AssetStruct>();

    /// <summary>
    /// Set once this week's ranking has arrived.
    /// </summary>
    public bool MarkGetThisWeekWorldRankData;
    public bool MarkGetThisWeekCountryRankData;

    /// <summary>
    /// Last week's ranking arrives in two steps: 1 its list of players, 2 their rows.
    /// </summary>
    public bool MarkGetLastWeekWorldRankData1;
    public bool MarkGetLastWeekWorldRankData2;
    public bool MarkGetLastWeekCountryRankData1;
    public bool MarkGetLastWeekCountryRankData2;

    public bool MarkGetWorldReward;
    public bool MarkGetCountryReward;

    public int GetThisWeekNumber()
    {
        return (int)((TimeManager.Instance.ServerTime - FirstWeek).TotalDays / 7) + 1;
    }

    /// <summary>
    /// Time left until this week's ranking closes.
    /// </summary>
    public TimeSpan RemainingTime()
    {
        return FirstWeek.AddDays(7 * GetThisWeekNumber()) - TimeManager.Instance.ServerTime;
    }

    private static string Country
    {
        get { return PlayerDataManager.Instance.currRoledata.userbase.Country; }
    }

    public void GetThisWeekWorldRank()
    {
        MarkGetThisWeekWorldRankData = false;
        LoadRank("WorldRank", GetThisWeekNumber().ToString(), null, delegate (List<DatabaseObject> rows)
        {
            GetThisWeekWorldRankData = rows;
            MarkGetThisWeekWorldRankData = true;
        });
    }

    public void GetLastWeekWorldRank()
    {
        MarkGetLastWeekWorldRankData1 = false;
        MarkGetLastWeekWorldRankData2 = false;
        LoadRank("WorldRank", (GetThisWeekNumber() - 1).ToString(), delegate ()
        {
            MarkGetLastWeekWorldRankData1 = true;
        }, delegate (List<DatabaseObject> rows)
        {
            GetLastWeekWorldRankData = rows;
            MarkGetLastWeekWorldRankData2 = true;
        });
    }

    public void GetThisWeekCountryRank()
    {
        MarkGetThisWeekCountryRankData = false;
        LoadRank("CountryRank", Country + "_" + GetThisWeekNumber(), null, delegate (List<DatabaseObject> rows)
        {
            GetThisWeekCountryRankData = rows;
            MarkGetThisWeekCountryRankData = true;
        });
    }

    public void GetLastWeekCountryRank()
    {
        MarkGetLastWeekCountryRankData1 = false;
        MarkGetLastWeekCountryRankData2 = false;
        LoadRank("CountryRank", Country + "_" + (GetThisWeekNumber() - 1), delegate ()
        {
            MarkGetLastWeekCountryRankData1 = true;
        }, delegate (List<DatabaseObject> rows)
        {
            GetLastWeekCountryRankData = rows;
            MarkGetLastWeekCountryRankData2 = true;
        });
    }

    public void GetWorldReward()
    {
        MarkGetWorldReward = false;
        LoadReward("World", delegate (List<AssetStruct> rewards)
        {
            RewardWorldList = rewards;
            MarkGetWorldReward = true;
        });
    }

    public void GetCountryReward()
    {
        MarkGetCountryReward = false;
        LoadReward("Country", delegate (List<AssetStruct> rewards)
        {
            RewardCountryList = rewards;
            MarkGetCountryReward = true;
        });
    }

    /// <summary>
    /// Loads a ranking's list of players, then their UserBase objects in rank order; players
    /// with no object are left out.
    /// </summary>
    private void LoadRank(string table, string key, Action listed, Action<List<DatabaseObject>> done)
    {
        BigDB bigDB = DataManager.Instance.Client.BigDB;
        bigDB.Load(table, key, delegate (DatabaseObject result)
        {
            if (listed != null)
            {
                listed();
            }
            DatabaseArray ids = result == null ? null : result.GetArray("List");
            int count = ids == null ? 0 : ids.Count;
            DatabaseObject[] rows = new DatabaseObject[count];
            int left = count;
            if (left == 0)
            {
                done(new List<DatabaseObject>());
                return;
            }
            for (int i = 0; i < count; i++)
            {
                int place = i;
                bigDB.Load("UserBase", ids.GetString(i), delegate (DatabaseObject row)
                {
                    rows[place] = row;
                    if (--left == 0)
                    {
                        done(new List<DatabaseObject>(Array.FindAll(rows, r => r != null)));
                    }
                }, delegate (PlayerIOError error)
                {
                    LogHelper.Instance.Log("UserBase: " + error.Message);
                    if (--left == 0)
                    {
                        done(new List<DatabaseObject>(Array.FindAll(rows, r => r != null)));
                    }
                });
            }
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log(table + ": " + error.Message);
        });
    }

    private void LoadReward(string key, Action<List<AssetStruct>> done)
    {
        DataManager.Instance.Client.BigDB.Load("RankReward", key, delegate (DatabaseObject result)
        {
            List<AssetStruct> rewards = new List<AssetStruct>();
            DatabaseArray list = result == null ? null : result.GetArray("List");
            for (int i = 0; list != null && i < list.Count; i++)
            {
                rewards.Add(new AssetStruct(list.GetString(i)));
            }
            done(rewards);
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("RankReward: " + error.Message);
        });
    }

    /// <summary>
    /// The player's place in a ranking, from 0; -1 when the player is not in it.
    /// </summary>
    public int MyRanking(string serverID, List<DatabaseObject> rank)
    {
        if (rank == null)
        {
            return -1;
        }
        return rank.FindIndex(row => row.Key == serverID);
    }

    /// <summary>
    /// The reward of a place; nothing for a place with no reward or for no place.
    /// </summary>
    public AssetStruct MyReward(int rank, List<AssetStruct> rewards)
    {
        if (rank < 0 || rewards == null || rank >= rewards.Count)
        {
            return new AssetStruct();
        }
        return rewards[rank];
    }

    /// <summary>
    /// The rewards of the first 50 places.
    /// </summary>
    public AssetStruct[] Top50Reward(List<AssetStruct> rewards)
    {
        return rewards.GetRange(0, Math.Min(50, rewards.Count)).ToArray();
    }
}
