using System.Collections.Generic;

/// <summary>
/// The cue ids shown on each tab of the cue shop.
/// </summary>
public class CuesShopConfigure
{
	public List<int> CoinsTabID;

	public List<int> JewelsTabID;

	public List<int> TreasureTabID;
}
