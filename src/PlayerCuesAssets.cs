/*
 * Rebuilds the player's cue list from the stored object's CuesList array, one CueAsset per entry.
 */
using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The cues a player owns.
/// </summary>
public class PlayerCuesAssets : PlayerAssets
{
    public List<CueAsset> CuesList = new List<CueAsset>();

    protected override void Read(DatabaseObject data)
    {
        // Cleared first so that a reload replaces the list instead of appending to it.
        CuesList.Clear();
        DatabaseArray cues = data.GetArray("CuesList");
        // A null array leaves the list empty.
        for (int i = 0; cues != null && i < cues.Count; i++)
        {
            DatabaseObject cue = cues.GetObject(i);
            CuesList.Add(new CueAsset
            {
                Id = cue.GetInt("Id", 0),
                GotTime = cue.GetDateTime("GotTime", DateTime.MinValue),
                LifeTime = cue.GetInt("LifeTime", 0),
                UsedTimes = cue.GetInt("UsedTimes", 0),
            });
        }
    }
}
