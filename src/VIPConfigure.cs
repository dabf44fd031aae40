/// <summary>
/// One VIP tier; the list is indexed by VIP level - 1. NeedPoint is the VIP points from which the
/// tier starts, and the other fields are multipliers.
/// </summary>
public class VIPConfigure
{
	public int NeedPoint;

	public float VIPBonus;

	public float ExpBonus;

	public float FreeGoldCoins;

	public float GoldCoinsPurchase;

	public float JewelsPurchase;
}
