/// <summary>
/// Which lobby panel the player is in.
/// </summary>
public enum UIPanelType
{
    UIType_2D,
    UIType_3D,
    RoomBar,
    MiniGame,
    Offline,
}
