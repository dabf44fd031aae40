/*
 * Codes for WrapItem.ItemType, used for wheel slot icons and rewards.
 */
using UnityEngine;

public class RewardType
{
	public const int Ads = 0;
	public const int Coins = 1;
	public const int Cash = 2;
	public const int Box = 3;
}
