/// <summary>
/// Values of CueConfigure.Color that the cue screens test for.
/// </summary>
public class cuesquality
{
	public const int White = 1;

	public const int Blue = 2;

	public const int Purple = 3;
}
