/*
 * Holds a box label and sprite for a popup and destroys the popup by its registered name when
 * close is pressed.
 */
using UnityEngine;

public class PopUpTechnologyBoxInfoUI : BaseUI
{
	public UILabel BoxInfoLabel;
	public UISprite BoxSpr;

	public override void Show ()
	{

	}

	public void init (int index)
	{

	}

	public void OnPressCloseHandler ()
	{
		UIManager.Instance.DestroyUI ("PopUpTechnologyBoxInfoUI");
	}
}
