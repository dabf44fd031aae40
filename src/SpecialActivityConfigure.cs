using System;
using PlayerIOClient;

/// <summary>
/// The special offers the server runs: the game fee multiplier (1 is the normal 5% fee) and the
/// chest price multiplier (1 is no discount), read from the BigDB table "SpecialActivity".
/// </summary>
public class SpecialActivityConfigure
{
    public float GameFee = 1f;
    public float BoxOff = 1f;

    public void Load(Action success, Callback<PlayerIOError> error)
    {
        DataManager.Instance.Client.BigDB.Load("SpecialActivity", "current", delegate (DatabaseObject result)
        {
            if (result != null)
            {
                GameFee = result.GetFloat("GameFee", 1f);
                BoxOff = result.GetFloat("BoxOff", 1f);
            }
            if (success != null)
            {
                success();
            }
        }, error);
    }
}
