/// <summary>
/// One entry of the cue table. Name is an index into the language table whose text is a format
/// string taking text 46 (the word for a cue). The five attributes run from 0 to 10. A cue sold for
/// coins has CostCash 0 and one sold for cash has CostCoins 0.
/// </summary>
public class CueConfigure
{
	public int ID;

	public int Name;

	/// <summary>
	/// Quality, compared with the cuesquality values: 0 plain, 1 white, 2 blue, 3 purple.
	/// </summary>
	public int Color;

	/// <summary>
	/// Player level from which the cue can be bought.
	/// </summary>
	public int OpenLevel;

	public int Force;

	public int Aim;

	public int Spin;

	public int Time;

	public int Trace;

	public long CostCoins;

	public int CostCash;

	/// <summary>
	/// Coins that one repair of the cue costs.
	/// </summary>
	public int ChargeCost;
}
