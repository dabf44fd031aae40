using System;
using System.Collections.Generic;
using PlayerIOClient;

/// <summary>
/// The lucky turntable's slots as the server keeps them in BigDB, table "Turntable", object
/// "current": in "List" one string a slot, "type|amount|weight#".
/// </summary>
public class TurntableList
{
    /// <summary>
    /// Null until loaded.
    /// </summary>
    public List<string> list;

    public void Load(Action success, Callback<PlayerIOError> error)
    {
        DataManager.Instance.Client.BigDB.Load("Turntable", "current", delegate (DatabaseObject result)
        {
            List<string> slots = new List<string>();
            DatabaseArray array = result == null ? null : result.GetArray("List");
            for (int i = 0; array != null && i < array.Count; i++)
            {
                slots.Add(array.GetString(i));
            }
            list = slots;
            if (success != null)
            {
                success();
            }
        }, error);
    }
}
