/*
 * Shows the cue ball hit-point and cue slope indicators in the top-right corner, each drawn twice
 * (the first and second sprite sets). Show measures each ball sprite's radius so that pivot
 * positions given in another radius can be rescaled to fit. The pivot and slope are written into
 * DataManager, either directly (SetPivot, SetSlope) or through its from-server setters. A mask
 * covers the point button whenever it is not the player's turn.
 */
using UnityEngine;

public class GameSceneRightTopUI : BaseUI
{
	public Transform pointTrans;

	public GameObject PointMask;

	public UISprite BallSpr;

	public UISprite lineSpr;

	public float Radius;

	public GameObject CueNode;

	public GameObject PointNode;

	public Transform pointTrans2;

	public UISprite BallSpr2;

	public UISprite lineSpr2;

	public float Radius2;

	private void Start()
	{
	}

	public override void Show()
	{
		PointNode.gameObject.SetActive(false);
		if (DataManager.Instance.LoginState == LoginType.Offline)
		{
			// The cue button is hidden when logged in offline.
			NGUITools.SetActive(CueNode, false);
		}
		else
		{
			NGUITools.SetActive(CueNode, true);
		}
		base.Show();
		HidePointMask();
		// The radii are half the sprite widths. BallPivotRadius is taken from the first sprite
		// only.
		Radius = (float)BallSpr.width / 2f;
		Radius2 = (float)BallSpr2.width / 2f;
		DataManager.Instance.BallPivotRadius = Radius;
	}

	public void Update()
	{
		// The mask is wrong exactly when its active state equals IsMyTurn, so it is toggled only
		// then, to the opposite of IsMyTurn.
		if (DataManager.Instance.IsMyTurn == NGUITools.GetActive(PointMask))
		{
			NGUITools.SetActive(PointMask, !DataManager.Instance.IsMyTurn);
		}
	}

	public void ShowPointMask()
	{
		NGUITools.SetActive(PointMask, true);
	}

	public void HidePointMask()
	{
		NGUITools.SetActive(PointMask, false);
	}

	public void OnPressPointButtonHandler()
	{
		AnalyticsManager.Instance.CustomEvent("ingame", "angle", "all", 1L);
		Eventmanager.Instance.AddState(8192L);
		if (Eventmanager.Instance.OnState(1L))
		{
			AnalyticsManager.Instance.CustomEvent("ingame", "angle", "firstin", 1L);
		}
		// Marks the shot button as in use before the pivot and slope UI opens. That UI is created
		// once, then shown again on later presses.
		NewGameManager.Instance.m_kTableController.CueController.IsShotButton = true;
		if (!UIManager.Instance.ContainsUI("CuesSlopAndBallPivotUI"))
		{
			UIManager.Instance.CreateUI("CuesSlopAndBallPivotUI", UIManager.Instance.Center, true);
		}
		else
		{
			(UIManager.Instance.GetUI("CuesSlopAndBallPivotUI") as CuesSlopAndBallPivotUI).Show();
		}
	}

	public void SetPivot(Vector3 position, float radius)
	{
		pointTrans.localPosition = GetPivotByPositionAndRadius(position, radius);
		pointTrans2.localPosition = GetPivotByPositionAndRadius2(position, radius);
		// Stores the rescaled first-sprite position, not the raw input position.
		DataManager.Instance.BallPivotTrans = pointTrans.localPosition;
	}

	public void SetSlope(float angle)
	{
		lineSpr.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		lineSpr2.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		DataManager.Instance.CueSlopeValue = angle;
	}

	private Vector3 GetPivotByPositionAndRadius(Vector3 position, float radius)
	{
		// Rescales from the caller's radius to this sprite's radius. For example, a position
		// (10,0,0) with radius 50 and Radius 40 gives (8,0,0). A radius of zero gives infinite or
		// NaN values.
		return position * Radius / radius;
	}

	private Vector3 GetPivotByPositionAndRadius2(Vector3 position, float radius)
	{
		return position * Radius2 / radius;
	}

	public void ResetPivot()
	{
		pointTrans.localPosition = Vector3.zero;
		pointTrans2.localPosition = Vector3.zero;
		// Both indicators return to the ball centre, and the zero pivot is stored through the
		// from-server setter.
		DataManager.Instance.SetBallPivotTransFromServer(pointTrans.localPosition);
	}

	public void RestSlop()
	{
		lineSpr.transform.localEulerAngles = Vector3.zero;
		lineSpr2.transform.localEulerAngles = Vector3.zero;
		DataManager.Instance.SetSlopeValueFromServer(pointTrans.localEulerAngles.z);
		NewGameManager.Instance.m_kTableController.CueController.SetCueSlope();
	}

	public void SetPivotFromServer(Vector3 position, float radius)
	{
		// Same rescaling as SetPivot, but the value is stored through DataManager's from-server
		// setter.
		pointTrans.localPosition = GetPivotByPositionAndRadius(position, radius);
		pointTrans2.localPosition = GetPivotByPositionAndRadius2(position, radius);
		DataManager.Instance.SetBallPivotTransFromServer(pointTrans.localPosition);
	}

	public void SetSlopFromServer(float angle)
	{
		lineSpr.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		lineSpr2.transform.localEulerAngles = new Vector3(0f, 0f, angle);
		DataManager.Instance.SetSlopeValueFromServer(angle);
	}

	public void OnPressOpenCuesUIHandler()
	{
		AnalyticsManager.Instance.CustomEvent("ingame", "changecue", "all", 1L);
		if (Eventmanager.Instance.OnState(1L))
		{
			AnalyticsManager.Instance.CustomEvent("ingame", "changecue", "firstin", 1L);
		}
		// Like the pivot button, this marks the shot button as in use before the cue list opens.
		NewGameManager.Instance.m_kTableController.CueController.IsShotButton = true;
		UIManager.Instance.CreateUI("GameSceneToCuesUI");
	}
}
