/// <summary>
/// One category of the achievement screen. Type is the language index of the category's name, Array
/// the ids of its achievements in display order.
/// </summary>
public class AchievementConfigure
{
	public int Type;

	public string[] Array;
}
