/*
 * Drives three fade overlays: Show deactivates them all, each Show method activates its object and
 * fades it in, and each Hide method only reverses the fade, leaving the object active.
 * ShowWhiteBallUI also fades the hand out.
 */
using UnityEngine;

public class DragWhiteBallShowUI : BaseUI {
public TweenAlpha whiteBallAlpha;
public TweenAlpha handAlpha;
public TweenAlpha forbidAlpha;
	public override void Show ()
	{
		whiteBallAlpha.gameObject.SetActive (false);
		handAlpha.gameObject.SetActive (false);
		forbidAlpha.gameObject.SetActive (false);
	}

	public void ShowHand()
	{
		handAlpha.gameObject.SetActive (true);
		handAlpha.PlayForward ();
	}	
	public void HideHand()
	{
		handAlpha.PlayReverse ();
	}
	public void ShowWhiteBallUI()
	{
		whiteBallAlpha.gameObject.SetActive (true);
		handAlpha.PlayReverse ();
		whiteBallAlpha.PlayForward ();
	}
	public void HideWhiteBallUI()
	{
		whiteBallAlpha.PlayReverse ();
	}
	public void ShowforbidUI()
	{
		forbidAlpha.gameObject.SetActive (true);
		forbidAlpha.PlayForward ();
	}
	public void HideforbidUI()
	{
		forbidAlpha.PlayReverse ();
	}
}
