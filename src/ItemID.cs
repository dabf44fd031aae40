/*
 * Consecutive integer item identifiers starting at zero, declared as constants.
 */
using UnityEngine;

public class ItemID {
	public const int BOX1 = 0;
	public const int BOX2 = 1;
	public const int COINS100 = 2;
	public const int COINS888 = 3;
	public const int COINS8888 = 4;
	public const int COINS88888 = 5;

}
