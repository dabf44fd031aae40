/*
 * Fills a popup with one technology's icon, localized name and description, looked up by index,
 * and closes it through the UI manager.
 */
using UnityEngine;

public class PopUpTechnologyAddUI : BaseUI
{
	public UISprite AttributeSpr;
	public UILabel NameLabel;
	public UILabel DescriptionLabel;
	
	TechnologyConfigure configure;

	public void init (int index)
	{
		configure = JsonManager.Instance.technologyConfigure [index];
		AttributeSpr.spriteName = configure.Icon;
		DescriptionLabel.text = JsonManager.Instance.languageConfigure [configure.Info];
		NameLabel.text = JsonManager.Instance.languageConfigure [configure.Name];
		// Depth is PopUpMenuBaseUI.Counts plus 12, so with Counts 3 the panel gets depth 15 and
		// draws over lower-depth NGUI panels.
		GetComponent<UIPanel> ().depth = PopUpMenuBaseUI.Counts + 12; 
	}

	public void OnPressCancelButtonHandler ()
	{
		UIManager.Instance.DestroyUI ("PopUpTechnologyAddUI");
	}
}
