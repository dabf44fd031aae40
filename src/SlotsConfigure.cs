using System.Collections.Generic;

/// <summary>
/// Payouts of the slot machine, one for each of its twelve outcomes. The first two are shares of
/// the jackpot pool, the others multiply the bet; the last one is the losing outcome.
/// </summary>
public class SlotsConfigure
{
	public List<float> odds;
}
