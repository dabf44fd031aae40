/*
 * Controls the snooker "give shot" button and its info banner. The panel is active only in online
 * or offline snooker. SetShow shows the button only on the player's own turn and only when
 * NewGameManager.IsObeyRules is false. Pressing it sends a give-shot request, and GiveShot shows a
 * localized notice for two seconds.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GameSceneLetrodUI : BaseUI
{
	public GameObject LetrodObj;

	public TweenPosition LetrodInfoTweenPos;

	public UILabel Info;

	private void Start()
	{
		if (DataManager.Instance.GameType == GameType.SingleOnlineSnooker || DataManager.Instance.GameType == GameType.OfflineSnooker)
		{
			base.gameObject.SetActive(true);
		}
		else
		{
			base.gameObject.SetActive(false);
		}
	}

	public override void Show()
	{
		LetrodObj.SetActive(false);
	}

	public void HidePointMask()
	{
	}

	public void Letrod()
	{
		// After the request is sent, the drag-white-ball hand hint is hidden if that UI is open.
		PlayerIORoomSessionManager.Instance.SendMsg(new Protocol.ReqGiveShot());
		if (UIManager.Instance.ContainsUI("DragWhiteBallShowUI"))
		{
			(UIManager.Instance.GetUI("DragWhiteBallShowUI") as DragWhiteBallShowUI).HideHand();
		}
	}

	public IEnumerator ShowLetrodInfo()
	{
		Info.text = JsonManager.Instance.languageConfigure[675];
		LetrodInfoTweenPos.PlayForward();
		// The banner stays out for two seconds and then tweens back; the text is the language
		// entry at index 675.
		yield return new WaitForSeconds(2f);
		LetrodInfoTweenPos.PlayReverse();
	}

	public void SetShow()
	{
		if (!NewGameManager.Instance.IsObeyRules)
		{
			if (DataManager.Instance.IsMyTurn)
			{
				LetrodObj.SetActive(true);
			}
			else
			{
				LetrodObj.SetActive(false);
			}
		}
		else
		{
			LetrodObj.SetActive(false);
		}
	}

	public void GiveShot()
	{
		// Started by name, so it can also be stopped by that name.
		StartCoroutine("ShowLetrodInfo");
	}
}
