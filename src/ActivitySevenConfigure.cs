using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Rewards of the seven-day sign-in, one value a day. Each day's slot gives the value its own kind
/// of reward: an amount of coins, cash or chests, or the id of a cue.
/// </summary>
public class ActivitySevenConfigure
{
	/// <summary>
	/// Null until load has run.
	/// </summary>
	public List<int> List;

	public void load()
	{
		TextAsset text = Resources.Load<TextAsset>("Config/ActivitySevenConfigure");
		List = JsonUtility.FromJson<List<int>>(text.text);
	}
}
