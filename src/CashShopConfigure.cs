/// <summary>
/// One cash pack of the shop. The cash given is DefaultCash times the buyer's VIP JewelsPurchase
/// multiplier; Price is the list price in dollars, VIP_Exp the VIP points the purchase brings.
/// </summary>
public class CashShopConfigure
{
	public string ProductID;

	public int DefaultCash;

	public float Price;

	public int VIP_Exp;
}
