using System.Collections.Generic;

/// <summary>
/// What one level gift pack gives: coins, cash, chests and the cues in cueID.
/// </summary>
public class LevelGiftInfo
{
	public long coins;

	public int cash;

	public int box;

	public List<int> cueID;
}
