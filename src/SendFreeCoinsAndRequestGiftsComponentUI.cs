/*
 * A single friend row in the send-coins and request-gifts list. Pressing its selector asks the
 * open pop-up, if there is one, to check the select-all toggle again against every row.
 */
using System.Collections.Generic;
using UnityEngine;

public class SendFreeCoinsAndRequestGiftsComponentUI : BaseUI
{
	public UISprite headIcon;

	public UILabel name;

	public UISprite BackGroundSpr;

	public UIToggle toggle;

	private List<SendFreeCoinsAndRequestGiftsComponentUI> list;

	public void OnPressSelectHandler()
	{
		if (UIManager.Instance.ContainsUI("PopUpSendFreeCoinsAndRequestGifts"))
		{
			(UIManager.Instance.GetUI("PopUpSendFreeCoinsAndRequestGifts") as PopUpSendFreeCoinsAndRequestGifts).CheckSelect();
		}
	}
}
