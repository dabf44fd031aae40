/*
 * Box reward popup: Init writes a localized title plus " x" and the count, Show and Hide play the
 * position and mask tweens, and both buttons hide it.
 */
using UnityEngine;

public class PopupGetBoxUI : BaseUI
{
	public TweenPosition ShowIn;

	public TweenPosition HideOut;

	public TweenAlpha MaskTweenAlpha;

	public UILabel Title;

	public override void Show()
	{
		this.ShowIn.PlayForward();
		this.MaskTweenAlpha.PlayForward();
	}

	public override void Hide()
	{
		this.HideOut.PlayForward();
		this.MaskTweenAlpha.PlayReverse();
	}

	public void Init(int num)
	{
		this.Title.text = JsonManager.Instance.languageConfigure[544] + " x" + num;
	}

	public void OnPressOpenBoxUIHandler()
	{
		UIManager.Instance.CreateUI("OpenBoxUI");
		UIManager.Instance.Hide("PopupGetBoxUI");
	}

	public void OnPressCloseHandler()
	{
		UIManager.Instance.Hide("PopupGetBoxUI");
	}

	/// <summary>
	/// Destroys the popup; the open button creates OpenBoxUI before hiding this one.
	/// </summary>
	public void PlayHideOutFinished()
	{
		UIManager.Instance.DestroyUI("PopupGetBoxUI");
	}
}
