/// <summary>
/// Tutorial event states as Eventmanager bits; a "First" state also carries bit 1, the state of
/// a player's first session.
/// </summary>
public enum TutorialState : long
{
    PressShotButton = 1L << 12,
    FirstPressShotButton = (1L << 12) | 1L,
}
