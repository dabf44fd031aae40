/*
 * Turns a touch drag on a force bar into the cue shot power in DataManager.CueForceValue, and
 * fires the shot on release unless a separate shot button is required. A press inside the bar's
 * rect records the start point. Dragging moves the bar length between 50 and 405, which maps to a
 * rate from 0 to 1 and then, through a three-part curve, to a force from 0 to 1. On the opponent's
 * turn, values from the server are eased in over SyncTime instead. CheckWidth selects the layout:
 * upright bar at the side on wide screens, otherwise rotated -90 degrees. The same check chooses
 * which touch axis drives the bar.
 */
using UnityEngine;

public class CueForceUI : BaseUI
{
	public TweenPosition CueForceTweenPos;

	public BoxCollider Collider;

	public UISprite BarBG;

	private float defaultBarH;

	private float defaultBarY;

	public UISprite BarSpr;

	/// <summary>
	/// The drag code uses these values as literals: 50 is the shortest bar, 355 the fill scale, and
	/// 405 = 50 + 355 the longest bar.
	/// </summary>
	public const int MinLength = 50;

	public const int MaxLength = 355;

	private Vector2 leftBottom;

	private Vector2 RightTop;

	private float TouchDownY;

	private float TouchDownX;

	private float TouchDownHeght;

	private bool OnPress;

	private float temp;

	private Vector3 position;

	private bool IsFirst = true;

	private bool IsSyncing;

	private float SyncForceValue;

	private float lastTime;

	private float TempFloat;

	public GameObject PauseObj;

	public GameObject ShotObj;

	private bool inPauseRect;

	public bool needPressShotButton;

	private Vector3 checkCuePosition = Vector3.zero;

	/// <summary>
	/// Breakpoints of the force curve: a rate of x1 gives force y1, and a rate of x2 gives force
	/// y2.
	/// </summary>
	private const float x1 = 0.4286f;

	private const float x2 = 0.7143f;

	private const float y1 = 0.2f;

	private const float y2 = 0.5f;

	/// <summary>
	/// Last rate computed from a drag, shared across instances.
	/// </summary>
	public static float rate;

	public GameObject Tutorial3Obj;

	public UISprite CueForceBG;

	private void Start()
	{
		SetUIShowPos();
		HidePauseUI();
		if (NGUITools.GetActive(ShotObj))
		{
			NGUITools.SetActive(ShotObj, false);
		}
		needPressShotButton = false;
		// The resting height and Y are saved so the bar can be shifted down as it empties, keeping
		// its filled end in place.
		defaultBarH = BarSpr.height;
		defaultBarY = BarSpr.transform.localPosition.y;
	}

	public override void Show()
	{
		HideOut();
		base.Show();
		NGUITools.SetActive(Tutorial3Obj, false);
	}

	private void Update()
	{
		// On the first shot, the bar is shown or hidden once, depending on whose turn it is.
		if (NewGameManager.Instance.IsFirstShot && IsFirst)
		{
			SetUIShow();
			IsFirst = false;
		}
		if (NewGameManager.Instance.GamePause)
		{
			return;
		}
		if (DataManager.Instance.CueForceValue > 0.0002f)
		{
			NewGameManager.Instance.IsDragWhiteBall = true;
		}
		if (!DataManager.Instance.IsMyTurn && IsSyncing)
		{
			// Fraction of SyncTime since the last server value. Each frame lerps from the current
			// force, not the start value, so the bar eases toward the target. Syncing stops once
			// the fraction reaches 1.
			temp = (Time.time - lastTime) / DataManager.Instance.SyncTime;
			DataManager.Instance.SetForceValueFromServer(Mathf.Lerp(DataManager.Instance.CueForceValue, SyncForceValue, temp));
			BarSpr.fillAmount = (405f - DataManager.Instance.CueForceValue * 355f) / 355f;
			BarSpr.transform.localPosition = new Vector3(BarSpr.transform.localPosition.x, defaultBarY - (1f - BarSpr.fillAmount) * defaultBarH, BarSpr.transform.localPosition.z);
			if (temp >= 1f)
			{
				IsSyncing = false;
			}
		}
		else
		{
			if (!DataManager.Instance.IsMyTurn || NewGameManager.Instance.Shoted || NewGameManager.Instance.GameOver)
			{
				return;
			}
			// A drag starts only when the touch begins inside the bar rect. The axis follows the
			// layout: Y on wide screens, X otherwise.
			if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
			{
				position = UIManager.Instance.GetLogicPositionFromScreenPosition(Input.GetTouch(0).position);
				if (position.x <= RightTop.x && position.x >= leftBottom.x && position.y <= RightTop.y && position.y >= leftBottom.y)
				{
					NewGameManager.Instance.IsDragWhiteBall = true;
					if (CheckWidth())
					{
						TouchDownY = position.y;
					}
					else
					{
						TouchDownX = position.x;
					}
					// The current bar length in units is saved so the drag changes the length
					// relative to where the finger landed.
					TouchDownHeght = BarSpr.fillAmount * 355f;
					OnPress = true;
					NewGameManager.Instance.CanControlCue = false;
				}
			}
			if (OnPress && Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Ended)
			{
				if (TutorialLogicHelper.Instance.ChangeToNextState(4))
				{
					UIManager.Instance.SetActive(Tutorial3Obj, false);
				}
				NewGameManager.Instance.IsDragWhiteBall = false;
				NewGameManager.Instance.CanControlCue = true;
				// On release, the shot fires at once unless ChangeShotButtonState(true) asked for
				// a button press.
				if (!needPressShotButton)
				{
					ShotHandler();
				}
				OnPress = false;
			}
			if (OnPress && Input.touchCount > 0)
			{
				position = UIManager.Instance.GetLogicPositionFromScreenPosition(Input.GetTouch(0).position);
				if (NGUITools.GetActive(ShotObj))
				{
					NGUITools.SetActive(ShotObj, false);
				}
				if (CheckWidth())
				{
					temp = position.y - TouchDownY + TouchDownHeght;
				}
				else
				{
					temp = position.x - TouchDownX + TouchDownHeght;
				}
				// Bar length is clamped to 50 to 405.
				if (temp > 405f)
				{
					temp = 405f;
				}
				if (temp < 50f)
				{
					temp = 50f;
				}
				BarSpr.fillAmount = temp / 355f;
				// Background alpha is 1.2 minus the fill, and it is hidden entirely at 0.2 or
				// below.
				CueForceBG.color = new Color(1f, 1f, 1f, (1f - BarSpr.fillAmount + 0.2f) * 255f / 255f);
				if (CueForceBG.alpha <= 0.2f)
				{
					CueForceBG.color = new Color(1f, 1f, 1f, 0f);
				}
				BarSpr.transform.localPosition = new Vector3(BarSpr.transform.localPosition.x, defaultBarY - (1f - BarSpr.fillAmount) * defaultBarH, BarSpr.transform.localPosition.z);
				// A shorter bar means more power: a length of 405 gives rate 0, and a length of 50
				// gives rate 1.
				rate = 1f - (temp - 50f) / 355f;
				// Quadratic rise to 0.2 at x1, linear to 0.5 at x2, then quadratic to 1.0 at rate
				// 1. For example, rate 0.5 gives (0.0714 × 0.3 / 0.2857) + 0.2 ≈ 0.275.
				if (rate <= 0.4286f)
				{
					DataManager.Instance.CueForceValue = rate * rate * 0.2f / 0.4286f / 0.4286f;
				}
				if (rate > 0.4286f && rate <= 0.7143f)
				{
					DataManager.Instance.CueForceValue = (rate - 0.4286f) * 0.3f / 0.28569996f + 0.2f;
				}
				if (rate > 0.7143f)
				{
					DataManager.Instance.CueForceValue = (rate - 0.7143f) * (rate - 0.7143f) * 0.5f / 0.28570002f / 0.28570002f + 0.5f;
				}
			}
		}
	}

	/// <summary>
	/// Resets the bar to full length at the fixed resting Y of -197, with the background hidden.
	/// </summary>
	public void Reuse()
	{
		BarSpr.fillAmount = 1f;
		CueForceBG.color = new Color(1f, 1f, 1f, 0f);
		BarSpr.transform.localPosition = new Vector3(BarSpr.transform.localPosition.x, -197f, BarSpr.transform.localPosition.z);
	}

	/// <summary>
	/// Starts easing toward the opponent's force value; Update applies it only while it is not this
	/// player's turn.
	/// </summary>
	public void SetCueForceFromServer(float value)
	{
		IsSyncing = true;
		SyncForceValue = value;
		lastTime = Time.time;
	}

	public void SetUIShowPos()
	{
		if (CheckWidth())
		{
			base.transform.localPosition = new Vector3(50f, base.transform.localPosition.y, -50f);
			// The touch rect is taken after the move, so it lies where the bar is shown.
			leftBottom = new Vector2(base.transform.localPosition.x - Collider.size.x / 2f, base.transform.localPosition.y - Collider.size.y / 2f);
			RightTop = new Vector2(base.transform.localPosition.x + Collider.size.x / 2f, base.transform.localPosition.y + Collider.size.y / 2f);
			PauseObj.transform.localPosition = new Vector3(Collider.size.x / 2f + 50f, 0f, 0f);
			CueForceTweenPos.from = base.transform.localPosition;
			CueForceTweenPos.to = new Vector3(-100f, base.transform.localPosition.y, base.transform.localPosition.z);
			OnPress = false;
		}
		else
		{
			// Narrow layout: the bar is rotated -90 degrees, so the collider's width and height
			// swap when the touch rect is built.
			PauseObj.transform.localPosition = new Vector3((0f - Collider.size.x) / 2f, 0f, 0f);
			base.transform.localPosition = new Vector3(300f, 34f, -50f);
			BarBG.transform.localScale = new Vector3(-1f, 1f, 1f);
			base.transform.localEulerAngles = new Vector3(0f, 0f, -90f);
			CueForceTweenPos.from = base.transform.localPosition;
			CueForceTweenPos.to = new Vector3(base.transform.localPosition.x, -100f, base.transform.localPosition.z);
			leftBottom = new Vector2(base.transform.localPosition.x - Collider.size.y / 2f, base.transform.localPosition.y - Collider.size.x / 2f);
			RightTop = new Vector2(base.transform.localPosition.x + Collider.size.y / 2f, base.transform.localPosition.y + Collider.size.x / 2f);
			OnPress = false;
		}
	}

	/// <summary>
	/// True when the point lies more than 10 units past the bar rect's far edge on the bar's axis.
	/// </summary>
	public bool CheckInPauseRect(Vector3 v3)
	{
		if (CheckWidth())
		{
			if (v3.x > RightTop.x + 10f)
			{
				return true;
			}
		}
		else if (v3.y > RightTop.y + 10f)
		{
			return true;
		}
		return false;
	}

	private void HidePauseUI()
	{
		if (NGUITools.GetActive(PauseObj))
		{
			NGUITools.SetActive(PauseObj, false);
		}
	}

	/// <summary>
	/// The shot button takes the pause button's place.
	/// </summary>
	public void OnPressPauseHandler()
	{
		ShotObj.transform.localPosition = PauseObj.transform.localPosition;
		if (NGUITools.GetActive(PauseObj))
		{
			NGUITools.SetActive(PauseObj, false);
		}
		if (!NGUITools.GetActive(ShotObj))
		{
			NGUITools.SetActive(ShotObj, true);
		}
	}

	/// <summary>
	/// The shot fires only when the cue can be controlled, no shot has been taken yet, and it is
	/// this player's turn.
	/// </summary>
	public void ShotHandler()
	{
		HidePauseUI();
		if (NGUITools.GetActive(ShotObj))
		{
			NGUITools.SetActive(ShotObj, false);
		}
		if (NewGameManager.Instance.CanControlCue && !NewGameManager.Instance.Shoted && DataManager.Instance.IsMyTurn)
		{
			NewGameManager.Instance.m_kTableController.CueController.Shot();
		}
	}

	/// <summary>
	/// Wide means logicWidth exceeds defaultWidth by more than 1 unit.
	/// </summary>
	public bool CheckWidth()
	{
		if (UIManager.Instance.logicWidth > UIManager.defaultWidth + 1f)
		{
			return true;
		}
		return false;
	}

	public void ChangeShotButtonState(bool state)
	{
		if (state)
		{
			// On narrow screens the button is moved to a fixed spot under the top-left anchor.
			UIManager.Instance.CreateUI("ShotButtonUI", UIManager.Instance.LeftTop, true);
			if (!CheckWidth())
			{
				(UIManager.Instance.GetUI("ShotButtonUI") as ShotButtonUI).transform.localPosition = new Vector3(159f, -132f, 0f);
			}
			needPressShotButton = true;
		}
		else
		{
			if (UIManager.Instance.ContainsUI("ShotButtonUI"))
			{
				UIManager.Instance.GetUI("ShotButtonUI").Hide();
			}
			needPressShotButton = false;
		}
	}

	/// <summary>
	/// The tween goes from the on-screen position to off-screen, so playing it in reverse slides
	/// the bar in.
	/// </summary>
	public void ShowIn()
	{
		CueForceTweenPos.PlayReverse();
	}

	public void HideOut()
	{
		CueForceTweenPos.PlayForward();
	}

	public void SetUIShow()
	{
		// In tutorial mode the bar is shown even when it is not the player's turn.
		if (DataManager.Instance.IsMyTurn || DataManager.Instance.GameType == GameType.TutorialMode)
		{
			Reuse();
			ShowIn();
		}
		else
		{
			HideOut();
		}
	}
}
