/// <summary>
/// The login channel kept in PlayerPrefs "loginChannel"; LoginUI logs in again through it at start.
/// </summary>
public enum LoginChannelType
{
    None = -1,
    FaceBookChannel = 1,
    GameCenterChannel = 2,
    GuestChannel = 3,
    ExternalChannel = 4,
}
