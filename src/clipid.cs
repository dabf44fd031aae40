/// <summary>
/// Event states of a lobby click made in the player's first session: the click's state with
/// bit 1, the first session's state.
/// </summary>
public static class clipid
{
    public const long firstin = ClickType.shop | 1L;
}
