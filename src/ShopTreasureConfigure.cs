/// <summary>
/// One chest offer of the shop: Num chests for Price cash.
/// </summary>
public class ShopTreasureConfigure
{
	public int Num;

	public int Price;
}
