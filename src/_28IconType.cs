/// <summary>
/// The sign shown over a seat of the 28 game: none, folded, or burst (28 or more on the public balls).
/// </summary>
public enum _28IconType
{
    none,
    fold,
    burst
}
