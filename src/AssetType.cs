/*
 * Integer type codes that tag each entry in the record that AssetStruct writes and parses.
 */
using UnityEngine;

public class AssetType {
		public const int COINS = 1;
		public const int CASH = 2;
		public const int VIP = 3;
		public const int BOX = 4;
		public const int MINIGAMEEXPBUFF = 5;
		public const int ACTIVITYEXPBUFF = 6;
		public const int TECH = 7;
		public const int CUEFRAGMENT = 8;
		public const int CUE = 9;
		public const int EXP = 10;
}
