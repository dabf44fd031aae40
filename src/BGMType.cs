/// <summary>
/// Background music tracks, by index.
/// </summary>
public enum BGMType
{
    BGMLOGIN = 0,
}
