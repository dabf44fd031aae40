/// <summary>
/// One tier of the rank table. The profile screen keeps the table but reads no field of it.
/// </summary>
public class RankConfigure
{
}
