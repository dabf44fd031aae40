/*
 * Shows a cue the player has just obtained. Show hides the skill icons, effect, animations and
 * limit label, sets the panel depth and turns the effect on after 0.4 seconds. Init loads the cue
 * texture and configuration, fills the name, level and attribute labels, shows skill icons by the
 * configuration's Color, and for Color 3 turns on and names the sprite animations. Closing
 * destroys the UI at once.
 */
using System;
using System.Collections;
using UnityEngine;

public class PopupGetCueUI : BaseUI
{
	public UITexture CueTex;

	public UISpriteAnimation sprAni1;

	public UISpriteAnimation sprAni2;

	public UISprite CueAni1;

	public UISprite CueAni2;

	public UILabel CuesName;

	public GameObject SkillIcon1;

	public GameObject SkillIcon2;

	public Transform SKillTrans;

	public UISprite CueLevelSpr;

	public UILabel Cue_Limit;

	public UILabel ForceLabel;

	public UILabel AimLabel;

	public UILabel SpinLabel;

	public UILabel TimeLabel;

	public UILabel TraceLabel;

	public GameObject EctObj;

	public override void Show()
	{
        NGUITools.SetActive(this.SkillIcon1, false);
        NGUITools.SetActive(this.SkillIcon2, false);
        NGUITools.SetActive(this.EctObj, false);
        NGUITools.SetActive(this.CueAni1.gameObject, false);
        NGUITools.SetActive(this.CueAni2.gameObject, false);
        NGUITools.SetActive(this.sprAni1.gameObject, false);
        NGUITools.SetActive(this.sprAni2.gameObject, false);
        NGUITools.SetActive(this.Cue_Limit.gameObject, false);
        // Depth is 100 above PopUpMenuBaseUI.Counts; for example, Counts 3 gives depth 103.
        base.GetComponent<UIPanel>().depth = PopUpMenuBaseUI.Counts + 100;
		base.StartCoroutine(this.WaitPlayEct(0.4f));
	}

	public override void Hide()
	{
		base.Hide();
	}

	private IEnumerator WaitPlayEct(float timer)
	{
		yield return new WaitForSeconds(timer);
        NGUITools.SetActive(this.EctObj, true);
		yield break;
	}

	public void Init(int cueID)
	{
		this.CueTex.mainTexture = Resources.Load<Texture2D>("Texture/Cues/" + cueID + string.Empty);
		CueConfigure cueConfigure = JsonManager.Instance.findCueByID(cueID);
		this.CuesName.text = string.Format(JsonManager.Instance.languageConfigure[(int)cueConfigure.Name], JsonManager.Instance.languageConfigure[46]);
		// The name label's width is added to the current x; for example, width 120 from x 40 gives
		// 160.
		this.SKillTrans.transform.localPosition = new Vector3((float)this.CuesName.width + this.SKillTrans.transform.localPosition.x, this.SKillTrans.transform.localPosition.y, 0f);
		this.CueLevelSpr.spriteName = MathHelper.Instance.GetCuesLevel(cueConfigure.ID);
		this.ForceLabel.text = JsonManager.Instance.GetAttributeStr((int)cueConfigure.Force);
		this.AimLabel.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Aim);
		this.SpinLabel.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Spin);
		this.TimeLabel.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Time);
		this.TraceLabel.text = JsonManager.Instance.GetAttributeStr(cueConfigure.Trace);
		// Color 1 shows one skill icon, Color 2 or higher shows both, and 0 or below leaves both
		// hidden as Show set them.
		if (cueConfigure.Color >= 1)
		{
			if (cueConfigure.Color == 1)
			{
                NGUITools.SetActive(this.SkillIcon1, true);
                NGUITools.SetActive(this.SkillIcon2, false);
			}
			else
			{
                NGUITools.SetActive(this.SkillIcon1, true);
                NGUITools.SetActive(this.SkillIcon2, true);
			}
		}
		this.SetCuesEffectShow(cueID);
	}

	/// <summary>
	/// Writes the fields in the order d, h, m, s, each followed by its letter and a space. When Day
	/// is nonzero all four appear; for example, day 2 at 3:04:05 gives "2d 3h 4m 5s ".
	/// </summary>
	private string SetTimer(DateTime date)
	{
		string result = string.Empty;
		int day = date.Day;
		int hour = date.Hour;
		int minute = date.Minute;
		int second = date.Second;
		if (day == 0 && hour == 0 && minute == 0 && second == 0)
		{
			result = string.Empty;
		}
		else if (day == 0)
		{
			if (hour == 0)
			{
				if (minute == 0)
				{
					if (second == 0)
					{
						result = string.Empty;
					}
					else
					{
						result = second + "s ";
					}
				}
				else
				{
					result = minute + "m " + second + "s ";
				}
			}
			else
			{
				result = string.Concat(new object[]
				{
					hour,
					"h ",
					minute,
					"m ",
					second,
					"s "
				});
			}
		}
		else
		{
			result = string.Concat(new object[]
			{
				day,
				"d ",
				hour,
				"h ",
				minute,
				"m ",
				second,
				"s "
			});
		}
		return result;
	}

	/// <summary>
	/// Only Color 3 cues get animations. The static sprites are set to the cue id plus "_001" and
	/// "_100", and the animation prefixes to the cue id plus "_0" and "_1"; cue 205 uses prefixes
	/// 205_0 and 205_1.
	/// </summary>
	private void SetCuesEffectShow(int cueid)
	{
		CueConfigure cueConfigure = JsonManager.Instance.findCueByID(cueid);
		if (cueConfigure.Color == 3)
		{
            NGUITools.SetActive(this.CueAni1.gameObject, true);
            NGUITools.SetActive(this.CueAni2.gameObject, true);
            NGUITools.SetActive(this.sprAni1.gameObject, true);
            NGUITools.SetActive(this.sprAni2.gameObject, true);
			this.CueAni1.spriteName = cueid + "_001";
			this.CueAni2.spriteName = cueid + "_100";
			this.sprAni1.namePrefix = cueid + "_0";
			this.sprAni2.namePrefix = cueid + "_1";
		}
	}

	public void OnPressCloseUI()
	{
		UIManager.Instance.DestroyUI("PopupGetCueUI");
	}
}
