/// <summary>
/// Event states recorded when the player clicks a lobby button.
/// </summary>
public static class ClickType
{
    public const long shop = 1L << 14;
}
