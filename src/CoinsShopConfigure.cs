/// <summary>
/// One coin pack of the shop. The coins given are DefaultCoin times the buyer's VIP
/// GoldCoinsPurchase multiplier; VIP_Exp is the VIP points the purchase brings.
/// </summary>
public class CoinsShopConfigure
{
	public string ProductID;

	public long DefaultCoin;

	public int VIP_Exp;
}
