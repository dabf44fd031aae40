/*
 * Combines two touch controls: a slope zone that sets cuesSlopAngle between 0 and MaxAngle, and a
 * ball zone that places PivotTrans inside a circle of radius rightrangesize around ballPivotTrans.
 * Show computes each zone's box-collider rectangle in scaled logic units. While the panel is open,
 * Update tests the held touch against both rectangles with InThisRange and updates the needle,
 * label and fill bars. Preset buttons and reset jump straight to fixed pivot offsets and angles.
 * OnPressSetOK commits the angle, passes pivot and slope to GameSceneRightTopUI and closes, and
 * FinishHideOutTween destroys the panel after the hide tween.
 */
using UnityEngine;

public class CuesSlopAndBallPivotUI : BaseUI {
	public UILabel reset;
	public UISprite PivotBG;
	public UITexture bar;
	public UITexture bae2;
	public UISprite rightball;
	/// <summary>
	/// Half the height difference of rightball and redball, the farthest the pivot may sit from
	/// ballPivotTrans; heights 100 and 20 give 40.
	/// </summary>
	private float rightrangesize;
	public UISprite redball;
	public TweenPosition TweenPosition;
	private bool TweenPositionmark;
	public GameObject mask;
	public	TweenAlpha DesAlpha;
	public	bool IsShow;
	private bool OnPress;
	private float leftTopPosY;
	private Vector3 TempV3;
	private Vector3 TempV31;
	private Vector3 TempV32;
	private Vector3 TempV33;
	private Vector3 TempV34;
	public Transform points;
	public Transform PivotTrans;
	private float PivotRadius;
	public Transform cuesSlopTrans;
	public BoxCollider cuesSlopBox;
	public Transform Ball;
	public Transform ballPivotTrans;
	public BoxCollider ballPivotBox;
	public UILabel cuesSlopangleLable;
	public UILabel TopObjLabel;
	/// <summary>
	/// Starts at 90 but is replaced by NewGameManager.SlopeAddition in Show and on every touch
	/// frame.
	/// </summary>
	private float MaxAngle = 90f;
	private float MaxRadius = 1f;
	public float cuesSlopAngle;
	public Vector2 SlopeSprSize;
	/// <summary>
	/// Each holds a rectangle as minX, maxX, minY, maxY, filled by Show and read by InThisRange.
	/// </summary>
	float[] rotationS = new float[4];
	float[] positionS = new float[4];
	bool isOk = true;

	public override void Show ()
	{
		reset.text = JsonManager.Instance.languageConfigure[798];
		rightrangesize = (rightball.height - redball.height) / 2;
		
		points.localEulerAngles = new Vector3 (0, 0, -cuesSlopAngle);
		// Truncates to one decimal: 37.46 becomes 374, then 37.4.
		cuesSlopangleLable.text = ((int)(cuesSlopAngle * 10f) / 10d).ToString ();
		bar.fillAmount = cuesSlopAngle / 90f;
		NewGameManager.Instance.CanControlCue = false;

		TopObjLabel.text = JsonManager.Instance.languageConfigure[563];
		base.Show ();
		MaxAngle = NewGameManager.Instance.SlopeAddition;
		// bae2 shows the reachable maximum as a fraction of 90, while bar shows the current angle,
		// so 45 fills 0.5.
		bae2.fillAmount = MaxAngle / 90;
		NGUITools.SetActive (gameObject, true);
		TweenPosition.PlayForward ();
		TweenPositionmark = true;
		NGUITools.SetActive (mask, true);
		PivotRadius = PivotBG.width / 2f;
		// Bounds are (centre ± half collider size) × screenRationToNormal; x 100, width 80 and
		// ratio 1 give 60 to 140. Touch offsets in Update use the same scale.
		rotationS [0] = cuesSlopTrans.localPosition.x * UIManager.screenRationToNormal - cuesSlopBox.size.x * UIManager.screenRationToNormal / 2;
		rotationS [1] = cuesSlopTrans.localPosition.x * UIManager.screenRationToNormal + cuesSlopBox.size.x * UIManager.screenRationToNormal / 2;
		rotationS [2] = cuesSlopTrans.localPosition.y * UIManager.screenRationToNormal - cuesSlopBox.size.y * UIManager.screenRationToNormal / 2;
		rotationS [3] = cuesSlopTrans.localPosition.y * UIManager.screenRationToNormal + cuesSlopBox.size.y * UIManager.screenRationToNormal / 2;
		positionS [0] = ballPivotTrans.localPosition.x * UIManager.screenRationToNormal - ballPivotBox.size.x * UIManager.screenRationToNormal / 2;
		positionS [1] = ballPivotTrans.localPosition.x * UIManager.screenRationToNormal + ballPivotBox.size.x * UIManager.screenRationToNormal / 2;
		positionS [2] = ballPivotTrans.localPosition.y * UIManager.screenRationToNormal - ballPivotBox.size.y * UIManager.screenRationToNormal / 2;
		positionS [3] = ballPivotTrans.localPosition.y * UIManager.screenRationToNormal + ballPivotBox.size.y * UIManager.screenRationToNormal / 2;
		IsShow = true;
	}



	public override void Hide ()
	{
		NewGameManager.Instance.m_kTableController.CueController.IsShotButton = false;
		NGUITools.SetActive (mask, false);
		base.Hide ();
		TweenPosition.PlayReverse ();
		TweenPositionmark = false;
		IsShow = false;
		// With no time left, any shot button panel is hidden too.
		if (DataManager.Instance.LeftTime == 0) {
			if (UIManager.Instance.ContainsUI ("ShotButtonUI")) {
				(UIManager.Instance.GetUI ("ShotButtonUI") as ShotButtonUI).Hide ();
			}
		}
	}

	void Update ()
	{
		// TweenPositionmark is true from Show until a close, so touches are ignored while the
		// panel slides out.
		if (TweenPositionmark) {
			// The parentheses make touchCount guard both cases, so GetTouch(0) is only read while
			// a touch exists, even when OnPress is set.
			if (Input.touchCount > 0 && (Input.GetTouch (0).phase == TouchPhase.Began || OnPress)) {
				
				MaxAngle = NewGameManager.Instance.SlopeAddition;
				bae2.fillAmount = MaxAngle / 90;
				TempV3 = new Vector3 (Input.GetTouch (0).position.x, Input.GetTouch (0).position.y, 0);
				TempV31 = UIManager.Instance.GetLogicPositionFromScreenPosition (TempV3);
				// Touch position relative to the logic-screen centre, the frame in which the
				// rectangles are compared.
				TempV32 = new Vector3 (TempV31.x - UIManager.Instance.logicWidth / 2f, TempV31.y - UIManager.Instance.logicHeight / 2f, 0);
				if (InThisRange (rotationS, TempV32)) {
					// Offset from Ball with its y stored in z, so Vector3.Angle measures it
					// against (-1,0,0) in the x-z plane.
					TempV33 = new Vector3 (TempV32.x - Ball.localPosition.x * UIManager.screenRationToNormal, 0, TempV32.y - Ball.localPosition.y * UIManager.screenRationToNormal);
					// Only touches left of and above the ball change the angle: an offset of (-1,
					// 0, 1) gives 45, then it is clamped to MaxAngle.
					if (TempV33.x < 0 && TempV33.z > 0) {
						Vector3 v3 = new Vector3 (-1, 0, 0);
						cuesSlopAngle = Mathf.Clamp (Vector3.Angle (v3, TempV33), 0, MaxAngle);
						points.localEulerAngles = new Vector3 (0, 0, -cuesSlopAngle);
						cuesSlopangleLable.text = ((int)(cuesSlopAngle * 10f) / 10d).ToString ();
						bar.fillAmount = cuesSlopAngle / 90f;
					}
				}
				if (InThisRange (positionS, TempV32)) {
					float xr = TempV32.x - ballPivotTrans.localPosition.x * UIManager.screenRationToNormal;
					float yr = TempV32.y - ballPivotTrans.localPosition.y * UIManager.screenRationToNormal;
					float dr = Mathf.Sqrt (xr * xr + yr * yr);
					// Beyond the circle the pivot is pinned to its edge along the touch direction:
					// rightrangesize 40, ratio 1 and offset (60, 80) put it at ball + (24, 32).
					// Inside the circle, the touch point itself is divided back into local units.
					if (Mathf.Sqrt (xr * xr + yr * yr) > rightrangesize * UIManager.screenRationToNormal) {
						TempV34.x = ballPivotTrans.localPosition.x + xr / dr * rightrangesize;
						TempV34.y = ballPivotTrans.localPosition.y + yr / dr * rightrangesize;
						TempV34.z = ballPivotTrans.localPosition.z;
					} else {
						TempV34 = new Vector3 (TempV32.x / UIManager.screenRationToNormal, TempV32.y / UIManager.screenRationToNormal, ballPivotTrans.localPosition.z);
					}
					PivotTrans.localPosition = TempV34;
				}
				// Set after the first handled frame so later Moved or Stationary frames keep
				// updating until the touch ends or is cancelled.
				OnPress = true;
			}
			if (Input.touchCount > 0) {
				if (Input.GetTouch (0).phase == TouchPhase.Ended || Input.GetTouch (0).phase == TouchPhase.Canceled) {
					OnPress = false;
				}
			}
		}
		// Off turn, every frame zeroes the angle, centres the pivot and closes the panel if it is
		// open.
		if (!DataManager.Instance.IsMyTurn) {
			cuesSlopAngle = 0f;
			PivotTrans.localPosition = new Vector3 (ballPivotTrans.localPosition.x, ballPivotTrans.localPosition.y, ballPivotTrans.localPosition.z);
			if (TweenPositionmark) {
				OnPressCloseHandler ();
			}
		}
		// A zero angle hides the shot button panel each frame.
		if (cuesSlopAngle == 0) {
			if (UIManager.Instance.ContainsUI ("ShotButtonUI")) {
				(UIManager.Instance.GetUI ("ShotButtonUI") as ShotButtonUI).Hide ();
			}
		}
	}

	/// <summary>
	/// Strict comparisons, so a point exactly on an edge counts as outside.
	/// </summary>
	private bool InThisRange (float[] s, Vector3 m)
	{
		if (m.x < s [1] && m.x > s [0]) {
			if (m.y < s [3] && m.y > s [2]) {
				return true;
			}
			return false;
		} else {
			return false;
		}
	}

	public void SetSlope (Vector3 angle)
	{
		cuesSlopTrans.localEulerAngles = angle;
	}

	public void FinishHideOutTween()
	{
		if (IsShow) {
			return;	
		}
		NewGameManager.Instance.m_kTableController.CueController.IsShotButton = false;
		UIManager.Instance.DestroyUI ("CuesSlopAndBallPivotUI");
		NewGameManager.Instance.CanControlCue = true;
		(UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).SetPivot (PivotTrans.localPosition - ballPivotTrans.localPosition, PivotRadius);
		(UIManager.Instance.GetUI("GameSceneRightTopUI") as GameSceneRightTopUI).SetSlope (cuesSlopAngle);
		NGUITools.SetActive (gameObject, false);
	}

	public void OnPressCloseHandler ()
	{
		// Clearing IsShow first lets FinishHideOutTween act when the reverse tween ends. The angle
		// is stored here, but only OnPressSetOK also calls SetCueSlope.
		IsShow = false;
		NewGameManager.Instance.m_kTableController.CueController.IsShotButton = false;
		DataManager.Instance.CueSlopeValue = cuesSlopAngle;
		NGUITools.SetActive (mask, false);
		TweenPosition.PlayReverse ();
		TweenPositionmark = false;
	}

	public void OnPressSetOK ()
	{
		isOk = false;
		DataManager.Instance.CueSlopeValue = cuesSlopAngle;
		NewGameManager.Instance.m_kTableController.CueController.SetCueSlope ();
		// The shot button is enabled only for a positive angle on the player's own turn.
		if (cuesSlopAngle > 0 && DataManager.Instance.IsMyTurn) {
			(UIManager.Instance.GetUI ("CueForceUI") as CueForceUI).ChangeShotButtonState (true);
		}
		NewGameManager.Instance.CanControlCue = true;
		(UIManager.Instance.GetUI ("GameSceneRightTopUI") as GameSceneRightTopUI).SetPivot (PivotTrans.localPosition - ballPivotTrans.localPosition, PivotRadius);
		(UIManager.Instance.GetUI ("GameSceneRightTopUI") as GameSceneRightTopUI).SetSlope (cuesSlopAngle);
		OnPressCloseHandler ();
	}

	public void OnPressSet1 ()
	{
		// Puts the pivot on the circle's right edge and sets the angle to MaxAngle or 60,
		// whichever is smaller.
		PivotTrans.localPosition = new Vector3 (ballPivotTrans.localPosition.x + rightrangesize, ballPivotTrans.localPosition.y, ballPivotTrans.localPosition.z);
		if (MaxAngle < 60) {
			cuesSlopAngle = MaxAngle;
			cuesSlopangleLable.text = MaxAngle.ToString ();
			bar.fillAmount = MaxAngle / 90;
			points.localEulerAngles = new Vector3 (0, 0, -MaxAngle);
		} else {
			cuesSlopAngle = 60;
			cuesSlopangleLable.text = 60.ToString ();
			bar.fillAmount = 60 / 90f;
			points.localEulerAngles = new Vector3 (0, 0, -60);
		}
	}

	public void OnPressSet2 ()
	{
		// Mirror of OnPressSet1 on the left edge.
		PivotTrans.localPosition = new Vector3 (ballPivotTrans.localPosition.x - rightrangesize, ballPivotTrans.localPosition.y, ballPivotTrans.localPosition.z);
		if (MaxAngle < 60) {
			cuesSlopAngle = MaxAngle;
			cuesSlopangleLable.text = MaxAngle.ToString ();
			bar.fillAmount = MaxAngle / 90;
			points.localEulerAngles = new Vector3 (0, 0, -MaxAngle);
		} else {
			cuesSlopAngle = 60;
			points.localEulerAngles = new Vector3 (0, 0, -60);
			bar.fillAmount = 60 / 90f;
			cuesSlopangleLable.text = 60.ToString ();
		}
	}

	public void OnPressSet4 ()
	{
		// Moves the pivot down by 0.9659 × rightrangesize and left by 0.2588 × rightrangesize,
		// about (-10.4, -38.6) for 40, with the angle capped at 75.
		PivotTrans.localPosition = new Vector3 (ballPivotTrans.localPosition.x - rightrangesize * 0.2588f, ballPivotTrans.localPosition.y - 0.9659f * rightrangesize, ballPivotTrans.localPosition.z);
		if (MaxAngle < 75) {
			cuesSlopAngle = MaxAngle;
			cuesSlopangleLable.text = MaxAngle.ToString ();
			bar.fillAmount = MaxAngle / 90;
			points.localEulerAngles = new Vector3 (0, 0, -MaxAngle);
		} else {
			cuesSlopAngle = 75;
			bar.fillAmount = 75 / 90f;
			cuesSlopangleLable.text = 75.ToString ();
			points.localEulerAngles = new Vector3 (0, 0, -75);
		}
	}

	public void OnPressSet3 ()
	{
		// Same as OnPressSet4 but offset to the right.
		PivotTrans.localPosition = new Vector3 (ballPivotTrans.localPosition.x + rightrangesize * 0.2588f, ballPivotTrans.localPosition.y - 0.9659f * rightrangesize, ballPivotTrans.localPosition.z);
		if (MaxAngle < 75) {
			cuesSlopAngle = MaxAngle;
			cuesSlopangleLable.text = MaxAngle.ToString ();
			bar.fillAmount = MaxAngle / 90;
			points.localEulerAngles = new Vector3 (0, 0, -MaxAngle);
		} else {
			cuesSlopAngle = 75;
			bar.fillAmount = 75 / 90f;
			cuesSlopangleLable.text = 75.ToString ();
			points.localEulerAngles = new Vector3 (0, 0, -75);
		}
	}

	public void OnPressResetting ()
	{
		// Centres the pivot and zeroes the angle, needle, label and bar.
		points.localEulerAngles = new Vector3 (0, 0, 0);
		cuesSlopangleLable.text = 0.ToString ();
		PivotTrans.localPosition = ballPivotTrans.localPosition;
		bar.fillAmount = 0;
		cuesSlopAngle = 0;
		points.localEulerAngles = new Vector3 (0, 0, 0);
	}
}
