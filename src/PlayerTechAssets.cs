using PlayerIOClient;

/// <summary>
/// The logged-in player's technology: the points on each track and the points not yet spent.
/// </summary>
public class PlayerTechAssets : RoleTechAssets
{
    public int Last;

    protected override void Read(DatabaseObject data)
    {
        base.Read(data);
        Last = data.GetInt("Last", 0);
    }
}
