/*
 * Lets a touch drag tilt PivotTrans between 0 and 90 degrees, pushing each angle to
 * DataManager.CueSlopeValue and the cue controller while the touch is held. Show slides and scales
 * the panel in from GameSceneRightTopUI's position toward the horizontal centre and blocks cue
 * control. Lifting the touch calls Hide through UIManager, which reverses both tweens.
 * FinishHideOutTween then destroys the panel, restores cue control and hands the final angle to
 * GameSceneRightTopUI, but only once IsShow is false.
 */
using UnityEngine;

public class CueSlopeUI : BaseUI {
	public Transform PivotTrans;
	public UISprite BallSpr;
	public TweenPosition TweenPosition;
	public TweenScale TweenScale;
	public UILabel angleLable;
	private bool OnPress = false;
	private float leftTopPosY;
	private Vector3 TempV3;
	private float TempR;
	private bool IsShow;
	private float angle;
	public override void Hide ()
	{
		base.Hide ();
		TweenPosition.PlayReverse ();
		TweenScale.PlayReverse ();
		IsShow = false;
	}
	public override void Show ()
	{
		base.Show ();
		NGUITools.SetActive (gameObject, true);
		// Sum of the two anchor y positions, which Update subtracts from the touch y before
		// computing the angle.
		leftTopPosY = UIManager.Instance.LeftTop.localPosition.y + UIManager.Instance.LeftBottom.localPosition.y;
		
		Vector3 cueV3 = (UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).transform.localPosition;
		
		TweenPosition.from = cueV3;
		// Only x is set, so the slide ends at the centre column with whatever y the tween already
		// held.
		TweenPosition.to.x = UIManager.Instance.logicWidth / 2f;
		TweenPosition.PlayForward ();
		TweenScale.PlayForward ();
		NewGameManager.Instance.CanControlCue = false;
		IsShow = true;
	}

	void Update ()
	{
		if (Input.touchCount > 0) {
			if (Input.GetTouch (0).phase == TouchPhase.Began) {
				OnPress = true;
				NewGameManager.Instance.CanControlCue = false;
			}
		}
		if (Input.touchCount > 0) {
			// Ending any touch closes the panel, so a drag sets the angle and finishes on release.
			if (Input.GetTouch (0).phase == TouchPhase.Ended) {
				OnPress = false;
				OnPressCloseHandler ();
			}
		}
		if (OnPress) {
			if (Input.touchCount > 0) {
				TempV3 = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y);
				TempV3 = UIManager.Instance.GetLogicPositionFromScreenPosition (TempV3);
				TempV3 = new Vector3 (TempV3.x - TweenPosition.to.x, TempV3.y - TweenPosition.to.y - leftTopPosY);
				TempR = TempV3.magnitude;
				// 57.29578 converts radians to degrees. The angle is clamped to 0..90 before it is
				// applied to the pivot and stored in CueSlopeValue; Atan of a negative ratio
				// gives a negative angle.
				angle = 57.29578f * Mathf.Atan ((TempV3.y - PivotTrans.transform.localPosition.y) / (TempV3.x - PivotTrans.transform.localPosition.x));
				angle = Mathf.Clamp (angle, 0f, 90f);
				PivotTrans.localEulerAngles = new Vector3 (0, 0, angle);
				DataManager.Instance.CueSlopeValue = angle;
				NewGameManager.Instance.m_kTableController.CueController.SetCueSlope ();
			}
		}
		// The cast truncates, so 45.9 degrees shows as 45.
		angleLable.text = ((int)PivotTrans.localEulerAngles.z).ToString();
	}

	public void FinishHideOutTween()
	{
		// If Show ran again before the reverse tween ended, IsShow is true and the panel is kept.
		if (IsShow) {
			return;	
		}
		UIManager.Instance.DestroyUI ("CueSlopeUI");
		NewGameManager.Instance.CanControlCue = true;
		(UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).SetSlope (PivotTrans.localEulerAngles.z);
		NGUITools.SetActive (gameObject, false);
	}

	public void OnPressCloseHandler ()
	{
		UIManager.Instance.Hide ("CueSlopeUI");
	}

	public void SetSlope (Vector3 angle)
	{
		PivotTrans.localEulerAngles = angle;
	}
}
