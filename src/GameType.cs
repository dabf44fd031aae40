/// <summary>
/// The kind of match being played: offline against the AI, online, or the tutorial.
/// </summary>
public enum GameType
{
    Offline8Ball,
    OfflineSnooker,
    OffLineSidePocket,
    SingleOnline8Ball,
    SingleOnlineSnooker,
    SingleOnLineSidePocket,
    TutorialMode,
}
