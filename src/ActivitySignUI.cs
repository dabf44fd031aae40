/*
 * Fills the seven-day sign-in panel from the player's sign-in count and last sign-in time. The
 * reward amounts come from DataManager's ActivitySevenSign list. Init first runs SignCount, which
 * sets CurrServerTime and resets the count to 0 if the last sign-in is not in the current
 * Monday-to-Sunday week. Each slot is then marked as claimed, claimable today, or locked. The
 * static IsShowRedIcon repeats the same week and day test without a panel, so other UIs can show a
 * badge.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class ActivitySignUI : BaseUI 
{
	public UILabel title;
	public UILabel desLabel;
	public UIButton ReSignBtn;
	public UIButtonScale ReSignScaleBtn;
	public List<ActivitySignComponentUI> ListScript;
	/// <summary>
	/// Reward values in slot order. Init needs ListScript to hold at least as many slots as this
	/// list.
	/// </summary>
	private ActivitySevenConfigure SevenSign;
	
	public DateTime LastTime;
	private DateTime CurrServerTime;
	public void Init(int id)
	{
		LastTime = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignLasetTime;
		// SignCount must run before the loop, because it sets CurrServerTime, which the claimable
		// test reads.
		int index = SignCount(PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignCount);
		
		SevenSign = DataManager.Instance.ActivitySevenSign;
		
		
		// Each slot's Type comes from its own component, while its Value comes from config. Type 9
		// slots treat the value as a cue id for the icon, level sprite and name. Other slots show
		// it as "x<amount>".
		for(int i = 0; i < SevenSign.List.Count; i++)
		{
			ListScript[i].Value = SevenSign.List[i];
			if (ListScript[i].Type == 9)
            {
                ListScript[i].CueIcon.mainTexture = Resources.Load("Texture/Cues/" + ListScript[i].Value) as Texture2D;
                ListScript[i].LevelSpr.spriteName = MathHelper.Instance.GetCuesLevel(ListScript[i].Value);
                CueConfigure conf = JsonManager.Instance.findCueByID(SevenSign.List[i]);
                ListScript[i].Num.text = string.Format(JsonManager.Instance.languageConfigure[conf.Name], JsonManager.Instance.languageConfigure[46]);
            }
            else
            {
                ListScript[i].Num.text = "x" + SevenSign.List[i].ToString();
            }
			ListScript[i].ActivityId = id;

			
			// An index of 7 means all seven days are claimed this week, so every slot shows as
			// claimed and disabled.
			if(index == 7)
			{
				ListScript[i].LightObj.SetActive(false);
				ListScript[i].GetObj.SetActive(true);
				ListScript[i].RedObj.SetActive(false);
				ListScript[i].ItemBtn.isEnabled = false;
				continue;
			}
			
			// Example with index 3: slots 0 to 2 show as claimed, slot 3 is today's slot, and
			// slots 4 to 6 are locked.
			if(index > i)
			{
				ListScript[i].LightObj.SetActive(false);
				ListScript[i].GetObj.SetActive(true);
				ListScript[i].RedObj.SetActive(false);
				ListScript[i].ItemBtn.isEnabled = false;
			}
			else if(index == i)
			{
				// Today's slot stays disabled and unlit when the last sign-in has the same
				// day-of-month as the current server time. Only the Day property is compared.
				if(LastTime.Day == CurrServerTime.Day)
				{
					ListScript[i].LightObj.SetActive(false);
					ListScript[i].GetObj.SetActive(false);
					ListScript[i].RedObj.SetActive(false);
					ListScript[i].ItemBtn.isEnabled = false;
				}
				else
				{
					ListScript[i].LightObj.SetActive(true);
					ListScript[i].GetObj.SetActive(false);
					ListScript[i].RedObj.SetActive(true);
					ListScript[i].ItemBtn.isEnabled = true;
				}
			}
			else
			{
				ListScript[i].LightObj.SetActive(false);
				ListScript[i].GetObj.SetActive(false);
				ListScript[i].RedObj.SetActive(false);
				ListScript[i].ItemBtn.isEnabled = false;
			}
		}
	}

	/// <summary>
	/// Sets CurrServerTime as a side effect. It returns the stored count while the last sign-in is
	/// in this week, and 0 otherwise.
	/// </summary>
	int SignCount(int Count)
	{
		int index = 0;
		
		CurrServerTime = TimeManager.Instance.ServerTime;

		if(!IsInSameWeek(LastTime, CurrServerTime))
        {
            index = 0;
        }
        else
        {
            index = Count;
        }
		
		return index;
	}

	/// <summary>
	/// Monday counts as day 1 and Sunday as day 7. The dates share a week only if the gap is under
	/// seven days and the earlier date falls on or after midnight of the later date's Monday.
	/// Example: on Wednesday at noon, a last sign-in 2.5 days ago passes, but 3.2 days ago fails.
	/// </summary>
	bool IsInSameWeek(DateTime dtmS,DateTime dtmE) 
	{ 
		TimeSpan ts = dtmE - dtmS;

		double dd = ts.TotalDays;

		int weeknow = Convert.ToInt32(dtmE.DayOfWeek);
		if(weeknow == 0) weeknow = 7;
		DateTime weekStart = dtmE.Date.AddDays(1 - weeknow);

		if(dd >= 7 || dtmS < weekStart) 
			return false;
		else 
			return true;
	}
	
	/// <summary>
	/// Same week reset as SignCount, done inline. The result is true only when the current index is
	/// below the list length and the last sign-in's day-of-month differs from today's. A null list
	/// gives false.
	/// </summary>
	public static bool IsShowRedIcon()
	{
		bool isShow = false;
		
		DateTime StartTime = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignLasetTime;
		DateTime CurrServerTime = TimeManager.Instance.ServerTime;
		
		int index = 0;
		
		TimeSpan ts = CurrServerTime - StartTime;
		double dd = ts.TotalDays;
		
		int weeknow = Convert.ToInt32(CurrServerTime.DayOfWeek);
		if(weeknow == 0) weeknow = 7;
		DateTime weekStart = CurrServerTime.Date.AddDays(1 - weeknow);
		// Example: the last sign-in was Sunday and today is Monday, so the date is before this
		// Monday and the index becomes 0.
		if(dd >= 7 || StartTime < weekStart) 
				index = 0;
		else
				index = PlayerDataManager.Instance.currRoledata.playerCoinsAssets.SevenSignCount;
		
		ActivitySevenConfigure SevenSign = DataManager.Instance.ActivitySevenSign;
		if(SevenSign.List != null)
		{
			// The loop only checks whether index lies in 0..Count-1; at index 7 with seven entries
			// nothing matches and no badge shows.
			for(int i = 0; i<SevenSign.List.Count; i++)
			{
				if(index == i && StartTime.Day != CurrServerTime.Day)
					isShow = true;
			}
		}
		
		return isShow;
	}
}
