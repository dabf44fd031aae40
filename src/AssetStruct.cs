/*
 * Keeps a player's asset totals alongside an encoded record of them, written as entries
 * "type|value#", or "type|level|minutes#" for the two buff types, with type codes from AssetType.
 * The string constructor parses such a record into the fields. Each add method updates a field and
 * appends the matching entry. ToString returns the record as it stands.
 */
using System;
using System.Collections.Generic;
using System.Text;

public class AssetStruct {
	public long coins;
	public int cash;
	public int box;
	public int vip;
	public int tech;
	public long exp;
	public List<int> cueID = new List<int> ();
	public List<int> fragsCueID = new List<int> ();
	public List<int> miniExpBuffLevel = new List<int> ();
	public List<int> miniExpBuffMinutes = new List<int> ();
	public List<int> activityExpBuffLevel = new List<int> ();
	public List<int> activityExpBuffMinutes = new List<int> ();
	/// <summary>
	/// Encoded record: it starts empty or with the parsed input, and each add call grows it.
	/// </summary>
	StringBuilder ret;

	public AssetStruct ()
	{
		ret = new StringBuilder (string.Empty);
	}

	public AssetStruct (string str)
	{
		ret = new StringBuilder (str);
		string[] result = str.Split (new char[]{ '#' });
		// The loop stops one short because a record ends with '#', so the last split element is
		// empty. For example, "1|100#9|5#" splits into ["1|100","9|5",""], which adds 100 coins
		// and cue 5. An input without a trailing '#' has its last entry skipped.
		for (int i = 0; i < result.Length-1; i++) {
			string[] temp = result [i].Split (new char[]{ '|' });
			// Type codes that aren't listed fall through with no effect. A non-numeric code or
			// value makes int.Parse throw, and so does the empty entry that "##" produces.
			switch (int.Parse (temp [0])) {
			// Scalar types accumulate, so repeated entries of one type add up. Cue and fragment
			// entries become separate list items, duplicates included.
			case 	AssetType.COINS:
				coins += Int64.Parse (temp [1]);
				break;
			case 	AssetType.CASH:
				cash += int.Parse (temp [1]);
				break;
			case 	AssetType.VIP:
				vip += int.Parse (temp [1]);
				break;
			case 	AssetType.BOX:
				box += int.Parse (temp [1]);
				break;
			case 	AssetType.MINIGAMEEXPBUFF:
				// The level and minutes lists stay parallel: index i in both describes the same
				// buff.
				miniExpBuffLevel.Add (int.Parse (temp [1]));
				miniExpBuffMinutes.Add (int.Parse (temp [2]));
				break;
			case 	AssetType.ACTIVITYEXPBUFF:
				activityExpBuffLevel.Add (int.Parse (temp [1]));
				activityExpBuffMinutes.Add (int.Parse (temp [2]));
				break;
			case 	AssetType.TECH:
				tech += int.Parse (temp [1]);
				break;
			case 	AssetType.CUEFRAGMENT:
				fragsCueID.Add (int.Parse (temp [1]));
				break;
			case 	AssetType.CUE:
				cueID.Add (int.Parse (temp [1]));
				break;
			case 	AssetType.EXP:
				exp += Int64.Parse (temp [1]);
				break;
			}
		}
	}

	public void addCoins (long value)
	{
		coins += value;
		// Every add method follows this pattern: change the field, then append one entry in the
		// format the constructor parses.
		ret.Append (AssetType.COINS);
		ret.Append ("|");
		ret.Append (value);
		ret.Append ("#");
	}

	public void addCash (int value)
	{
		cash += value;
		ret.Append (AssetType.CASH);
		ret.Append ("|");
		ret.Append (value);
		ret.Append ("#");
	}

	public void addVip (int value)
	{
		vip += value;
		ret.Append (AssetType.VIP);
		ret.Append ("|");
		ret.Append (value);
		ret.Append ("#");
	}

	public void addBox (int value)
	{
		box += value;
		ret.Append (AssetType.BOX);
		ret.Append ("|");
		ret.Append (value);
		ret.Append ("#");
	}

	public void addMiniGameExpBuff (int level,int minutes)
	{
		miniExpBuffLevel.Add (level);
		miniExpBuffMinutes.Add (minutes);
		ret.Append (AssetType.MINIGAMEEXPBUFF);
		ret.Append ("|");
		ret.Append (level);
		ret.Append ("|");
		ret.Append (minutes);
		ret.Append ("#");
	}

	public void addActivityExpBuff (int level,int minutes)
	{
		activityExpBuffLevel.Add (level);
		activityExpBuffMinutes.Add (minutes);
		ret.Append (AssetType.ACTIVITYEXPBUFF);
		ret.Append ("|");
		ret.Append (level);
		ret.Append ("|");
		ret.Append (minutes);
		ret.Append ("#");
	}

	public void addTechPoint (int value)
	{
		tech += value;
		ret.Append (AssetType.TECH);
		ret.Append ("|");
		ret.Append (value);
		ret.Append ("#");
	}

	public void addCueFrag (int cueID)
	{
		fragsCueID.Add(cueID);
		ret.Append (AssetType.CUEFRAGMENT);
		ret.Append ("|");
		ret.Append (cueID);
		ret.Append ("#");
	}
	public void addCue (int cueID)
	{
		this.cueID.Add(cueID);
		ret.Append (AssetType.CUE);
		ret.Append ("|");
		ret.Append (cueID);
		ret.Append ("#");
	}
	public void addExp (long value)
	{
		exp += value;
		ret.Append (AssetType.EXP);
		ret.Append ("|");
		ret.Append (value);
		ret.Append ("#");
	}

	public override string ToString ()
	{
		return ret.ToString ();
	}
}
