using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// The level gift packs, one for each gift level (5, 10, 20, 30, 50 and 60).
/// </summary>
public class LevelGiftConfigure
{
	/// <summary>
	/// Null until load has run.
	/// </summary>
	public List<LevelGiftInfo> List;

	public void load()
	{
		TextAsset text = Resources.Load<TextAsset>("Config/LevelGiftConfigure");
		List = JsonUtility.FromJson<List<LevelGiftInfo>>(text.text);
	}
}
