/// <summary>
/// Named sound effects, by their index among the sounds.
/// </summary>
public enum eAudioNameType
{
    UILevel = 31,
    UIAwardGot = 32,
}
