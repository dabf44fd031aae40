using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The activities on offer and the player's progress in them. The server keeps both in BigDB:
/// the table "Activities", object "current", holds in "List" one object per activity (Id, Type,
/// Name, Des, StartTime, CloseTime, and by type: Assets and Icons; Texture and ButtonOpenUIName;
/// ConditionType, ConditionValue, Assets and Des2); the table "ActivityProgress", under the
/// player's server id, holds for each activity id an object with the player's Count and the Mark
/// of the rewards claimed.
/// </summary>
public class ActivityManager
{
    /// <summary>
    /// The ids of the activities on offer, in the server's order.
    /// </summary>
    public class ActivityList
    {
        public List<int> list = new List<int>();
    }

    private static ActivityManager _instance;
    public static ActivityManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new ActivityManager();
            }
            return _instance;
        }
    }

    public ActivityList ActivitiesList = new ActivityList();

    /// <summary>
    /// The activities by id.
    /// </summary>
    public Dictionary<int, ActivityBase> map = new Dictionary<int, ActivityBase>();

    /// <summary>
    /// True once the activities and the player's progress are loaded.
    /// </summary>
    public bool ActivitiesPrepared;

    /// <summary>
    /// Loads the activities on offer, then the player's progress in them.
    /// </summary>
    public void Init()
    {
        ActivitiesPrepared = false;
        DataManager.Instance.Client.BigDB.Load("Activities", "current", delegate (DatabaseObject result)
        {
            ActivitiesList = new ActivityList();
            map.Clear();
            DatabaseArray activities = result == null ? null : result.GetArray("List");
            for (int i = 0; activities != null && i < activities.Count; i++)
            {
                ActivityBase activity = Read(activities.GetObject(i));
                ActivitiesList.list.Add(activity.id);
                map[activity.id] = activity;
            }
            LoadProgress();
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("Activities: " + error.Message);
        });
    }

    private void LoadProgress()
    {
        DataManager.Instance.Client.BigDB.Load("ActivityProgress", PlayerDataManager.Instance.currRoledata.serverID, delegate (DatabaseObject result)
        {
            foreach (ActivityBase activity in map.Values)
            {
                DatabaseObject progress = result == null ? null : result.GetObject(activity.id.ToString());
                long count = progress == null ? 0 : progress.GetLong("Count", 0);
                int mark = progress == null ? 0 : progress.GetInt("Mark", 0);
                if (activity is LTAchieveCondition1)
                {
                    (activity as LTAchieveCondition1).Count = count;
                    (activity as LTAchieveCondition1).Mark = mark;
                }
                else if (activity is LTAchieveCondition2)
                {
                    (activity as LTAchieveCondition2).Count = count;
                    (activity as LTAchieveCondition2).Mark = mark;
                }
                else if (activity is LTGift)
                {
                    (activity as LTGift).Mark = mark;
                }
            }
            ActivitiesPrepared = true;
            PopUpActivityUI.IsLoad = true;
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("ActivityProgress: " + error.Message);
        });
    }

    private ActivityBase Read(DatabaseObject data)
    {
        ActivityBase activity;
        int type = data.GetInt("Type", 0);
        switch (type)
        {
            case ActivityBase.ActivityType.Gift:
                LTGift gift = new LTGift();
                gift.Assets = Strings(data.GetArray("Assets"));
                gift.Icons = Strings(data.GetArray("Icons"));
                activity = gift;
                break;
            case ActivityBase.ActivityType.Button:
                LTButton button = new LTButton();
                button.Texture = data.GetString("Texture", string.Empty);
                button.ButtonOpenUIName = data.GetString("ButtonOpenUIName", string.Empty);
                activity = button;
                break;
            case ActivityBase.ActivityType.NoButton:
                LTNoButton noButton = new LTNoButton();
                noButton.Texture = data.GetString("Texture", string.Empty);
                activity = noButton;
                break;
            case ActivityBase.ActivityType.CountCanGotReward:
                LTAchieveCondition1 condition1 = new LTAchieveCondition1();
                condition1.ConditionType = data.GetInt("ConditionType", 0);
                condition1.ConditionValue = Ints(data.GetArray("ConditionValue"));
                condition1.assets = Strings(data.GetArray("Assets"));
                condition1.des2 = data.GetInt("Des2", 0);
                activity = condition1;
                break;
            case ActivityBase.ActivityType.LeijiReward:
                LTAchieveCondition2 condition2 = new LTAchieveCondition2();
                condition2.ConditionType = data.GetInt("ConditionType", 0);
                condition2.ConditionValue = Ints(data.GetArray("ConditionValue"));
                condition2.assets = Strings(data.GetArray("Assets"));
                condition2.des2 = data.GetInt("Des2", 0);
                activity = condition2;
                break;
            default:
                activity = new ActivitySign();
                break;
        }
        activity.id = data.GetInt("Id", 0);
        activity.name = data.GetInt("Name", 0);
        activity.type = type;
        LTActivityBase limited = activity as LTActivityBase;
        if (limited != null)
        {
            limited.des = data.GetInt("Des", 0);
            limited.startTime = data.GetDateTime("StartTime", DateTime.MinValue);
            limited.closeTime = data.GetDateTime("CloseTime", DateTime.MaxValue);
        }
        return activity;
    }

    private static List<string> Strings(DatabaseArray array)
    {
        List<string> list = new List<string>();
        for (int i = 0; array != null && i < array.Count; i++)
        {
            list.Add(array.GetString(i));
        }
        return list;
    }

    private static List<int> Ints(DatabaseArray array)
    {
        List<int> list = new List<int>();
        for (int i = 0; array != null && i < array.Count; i++)
        {
            list.Add(array.GetInt(i));
        }
        return list;
    }

    /// <summary>
    /// Whether reward index is claimed: bit index of mark.
    /// </summary>
    public bool IsGotReward(int index, int mark)
    {
        return ((1 << index) & mark) != 0;
    }

    /// <summary>
    /// The items of an AssetStruct string, one entry each: the key is the item's sprite, its
    /// place and its type joined by commas ("BtnGold,0,1"), the value its amount, or the cue's id
    /// for a cue or a cue fragment.
    /// </summary>
    public Dictionary<string, string> GetSingleIcon(string asset)
    {
        Dictionary<string, string> icons = new Dictionary<string, string>();
        string[] items = asset.Split('#');
        for (int i = 0; i < items.Length - 1; i++)
        {
            string[] fields = items[i].Split('|');
            int type = int.Parse(fields[0]);
            icons[Sprite(type, fields[1]) + "," + i + "," + type] = fields[1];
        }
        return icons;
    }

    private static string Sprite(int type, string value)
    {
        switch (type)
        {
            case AssetType.COINS:
                return "BtnGold";
            case AssetType.CASH:
                return "BtnDiamond";
            case AssetType.BOX:
                return "BtnBox";
            case AssetType.CUE:
            case AssetType.CUEFRAGMENT:
                return "Cue" + value;
            default:
                return "Asset" + type;
        }
    }
}
