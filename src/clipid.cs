/// <summary>
/// Event states that mark a player's first visit: analytics sends a "firstin" event while it is set.
/// </summary>
public static class clipid
{
    public const long firstin = 1;
}
