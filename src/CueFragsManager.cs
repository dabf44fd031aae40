using PlayerIOClient;

/// <summary>
/// The player's cue fragments: four fragments of a cue make the cue. The server keeps the count
/// of each cue's fragments in BigDB, table "PlayerCueFrags", under the player's server id, one
/// property a cue id; the fragments the player gets arrive in RltGotAssets.
/// </summary>
public class CueFragsManager
{
    public const int FragsPerCue = 4;

    private static CueFragsManager _instance;
    public static CueFragsManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new CueFragsManager();
            }
            return _instance;
        }
    }

    private System.Collections.Generic.Dictionary<int, int> frags = new System.Collections.Generic.Dictionary<int, int>();

    /// <summary>
    /// True once the player's fragments are loaded.
    /// </summary>
    public bool InitFinished;

    public void Init()
    {
        InitFinished = false;
        DataManager.Instance.Client.BigDB.Load("PlayerCueFrags", PlayerDataManager.Instance.currRoledata.serverID, delegate (DatabaseObject result)
        {
            frags.Clear();
            if (result != null)
            {
                foreach (CueConfigure cue in JsonManager.Instance.cueConfigure)
                {
                    int count = result.GetInt(cue.ID.ToString(), 0);
                    if (count > 0)
                    {
                        frags[cue.ID] = count;
                    }
                }
            }
            InitFinished = true;
        }, delegate (PlayerIOError error)
        {
            LogHelper.Instance.Log("PlayerCueFrags: " + error.Message);
        });
    }

    public int GetFragsNumber(int cueId)
    {
        int count;
        return frags.TryGetValue(cueId, out count) ? count : 0;
    }

    /// <summary>
    /// The fragments shown on the cue's picture, one bit each: 3 fragments give 0b0111.
    /// </summary>
    public int GetFragsMask(int cueId)
    {
        int count = System.Math.Min(GetFragsNumber(cueId), FragsPerCue);
        return (1 << count) - 1;
    }

    /// <summary>
    /// Counts a fragment got and gives the new count; -1 when the cue's fragments were complete
    /// already, so the fragment is not counted.
    /// </summary>
    public int AddFragsNumber(int cueId)
    {
        int count = GetFragsNumber(cueId);
        if (count >= FragsPerCue)
        {
            return -1;
        }
        frags[cueId] = count + 1;
        return count + 1;
    }
}
