/*
 * Shows a sample pop-up that slides in and out with a mask fade. Each step is logged, and the UI
 * is destroyed when the hide tween finishes.
 */
using UnityEngine;

public class PopUpDemoUI : BaseUI {

	public TweenPosition ShowIn;
	public TweenPosition HideOut;
	public TweenAlpha MaskTweenAlpha;

	void Start () 
	{
	
	}
	
	void Update () 
	{
	
	}
	
	public override void Show()
	{
		LogHelper.Instance.Log("show");
		ShowIn.PlayForward();
		MaskTweenAlpha.PlayForward();
	}
	
	public override void Hide()
	{
		LogHelper.Instance.Log("hide");
		HideOut.PlayForward();
		MaskTweenAlpha.PlayReverse();
	}
	
	/// <summary>
	/// Must be the HideOut tween's finish callback so the destroy waits for the animation.
	/// </summary>
	public void PlayHideOutFinished(){
		LogHelper.Instance.Log("hideoutfinish");
		UIManager.Instance.DestroyUI("PopUpDemoUI");
	}
	
	public void OnPressCloseHandler()
	{
		UIManager.Instance.Hide("PopUpDemoUI");
	}
}
