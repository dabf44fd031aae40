using System;
using PlayerIOClient;

/// <summary>
/// A part of a player's data that the server keeps in the BigDB table named after the class,
/// under the player's server id.
/// </summary>
public abstract class PlayerAssets
{
    /// <summary>
    /// Loads the player's object; a player who has none keeps the values as they are.
    /// </summary>
    public void Load(string serverID, Action success, Callback<PlayerIOError> error = null)
    {
        DataManager.Instance.Client.BigDB.Load(GetType().Name, serverID, delegate (DatabaseObject result)
        {
            if (result != null)
            {
                Read(result);
            }
            if (success != null)
            {
                success();
            }
        }, error);
    }

    protected abstract void Read(DatabaseObject data);
}
