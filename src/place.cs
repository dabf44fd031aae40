/// <summary>
/// Sound effects that the code names only by hidden ids. What each id stands for is not known
/// here and is not guessed: they are kept as names, and AudioManager plays them as such.
/// </summary>
public enum place
{
    p_000011,
    p_000014,
}
