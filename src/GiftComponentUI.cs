/*
 * Gift row whose accept button only logs; lists space rows by BackGroundSpr height.
 */
using UnityEngine;

public class GiftComponentUI : BaseUI
{
	public UITexture headIcon;

	public UILabel nameLabel;

	public UILabel infoLabel;

	public UIButton acceptBtn;

	public UITexture BackGroundSpr;

	public void OnPressAcceptHandler ()
	{
		LogHelper.Instance.Log ("Accept");
	}
}
