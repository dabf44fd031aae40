/// <summary>
/// Event states, as Eventmanager bits, that achievements follow.
/// </summary>
public static class AchievementsEventType
{
    /// <summary>
    /// The player has fine-adjusted the aim five times in a match.
    /// </summary>
    public const long FineAdjustAngle = 1L << 13;
}
