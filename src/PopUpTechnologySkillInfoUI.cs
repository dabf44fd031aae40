/*
 * Fills a popup with a technology's skill icon, localized skill name and skill description from
 * the technology config at the given index, and destroys the popup on close.
 */
using UnityEngine;

public class PopUpTechnologySkillInfoUI : BaseUI
{
	public UILabel SkillName;
	public UILabel SkillInfoLabel;
	public UISprite SkillSpr;

	public override void Show ()
	{

	}

	public void init (int index)
	{
		SkillSpr.spriteName = JsonManager.Instance.technologyConfigure [index].SkillIcon;
		SkillName.text = JsonManager.Instance.languageConfigure [ JsonManager.Instance.technologyConfigure [index].SkillType ];
		SkillInfoLabel.text = JsonManager.Instance.languageConfigure [JsonManager.Instance.technologyConfigure [index].SkillInfo];
		// Depth is PopUpMenuBaseUI.Counts plus 13, one above the +12 used by PopUpTechnologyAddUI.
		GetComponent<UIPanel> ().depth = PopUpMenuBaseUI.Counts + 13;
	}

	public void OnPressCloseHandler ()
	{
		UIManager.Instance.DestroyUI ("PopUpTechnologySkillInfoUI");
	}
}
