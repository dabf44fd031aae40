/*
 * Pops up a ball image on which a touch picks a pivot point inside a circle. Show tweens it from
 * the GameSceneRightTopUI position to the horizontal centre and blocks cue control. While touch 0
 * is down, PivotTrans follows it, clamped to Radius. Any touch end asks UIManager to hide it, and
 * Hide reverses the tweens. FinishHideOutTween then destroys it, restores cue control and hands
 * the pivot and Radius back to GameSceneRightTopUI.
 */
using UnityEngine;

public class BallPivotUI : BaseUI {

    public Transform PivotTrans;

    public UITexture BallSpr;

    public TweenPosition TweenPosition;
    public TweenScale TweenScale;

    float Radius;
    bool OnPress = false;

    float leftTopPosY;

    public override void Hide()
    {
        base.Hide();
        TweenPosition.PlayReverse ();
        TweenScale.PlayReverse ();
		IsShow = false;
    }

	bool IsShow = false;
    public override void Show()
    {
        base.Show();

        leftTopPosY = UIManager.Instance.LeftTop.localPosition.y - UIManager.Instance.LeftBottom.localPosition.y;

        NGUITools.SetActive(this.gameObject, true);
        Vector3 to = ((GameSceneRightTopUI)UIManager.Instance.GetUI("GameSceneRightTopUI")).transform.localPosition;
        TweenPosition.from = to;
        TweenPosition.to.x = UIManager.Instance.logicWidth / 2;

        TweenPosition.PlayForward ();
        TweenScale.PlayForward ();
        NewGameManager.Instance.CanControlCue = false;
        // Example: a ball image 215 wide gives Radius 100.
        Radius = BallSpr.width/2.15f;
		IsShow = true;
    }

    void Update()
    {
        // Any touch start sets OnPress, wherever it lands on screen.
        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {
                OnPress = true;
                NewGameManager.Instance.CanControlCue = false;

            }

        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                OnPress = false;
                OnPressCloseHandler();
				

            }


        if (OnPress)
            if (Input.touchCount > 0)
            {

                TempV3 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
                TempV3 = UIManager.Instance.GetLogicPositionFromScreenPosition(TempV3);

                // Makes the touch relative to the tween's target position, with the
                // LeftTop-to-LeftBottom height also taken off y.
                TempV3 = new Vector3(TempV3.x - TweenPosition.to.x, TempV3.y - TweenPosition.to.y - leftTopPosY);

                TempR = TempV3.magnitude;
                if (TempR > Radius)
                {
                    // Points outside the circle are scaled onto its edge. Radius 100 and offset
                    // (120,160) give length 200 and pivot (60,80).
                    PivotTrans.localPosition = new Vector3(TempV3.x * Radius / TempR, TempV3.y * Radius / TempR);
                }
                else
                {
                    PivotTrans.localPosition = TempV3;
                }
            }
    }

    Vector3 TempV3;
    float TempR;

    public void FinishHideOutTween()
    {
		// If Show ran again after Hide, IsShow is true again and the destroy is skipped.
		if (IsShow) {
			return;
		}
        UIManager.Instance.DestroyUI("BallPivotUI");
        NewGameManager.Instance.CanControlCue = true;

        ((GameSceneRightTopUI)UIManager.Instance.GetUI("GameSceneRightTopUI")).SetPivot(PivotTrans.localPosition, Radius);
        NGUITools.SetActive(this.gameObject, false);
    }

    public void OnPressCloseHandler()
    {
        UIManager.Instance.Hide("BallPivotUI");
    }

    public void SetPivot(Vector3 position, float radius)
    {
        // Rescales a pivot measured against another radius: (30,40) at radius 50 becomes (60,80)
        // with Radius 100. Radius is set in Show, so before Show it is 0 and the result is zero.
        PivotTrans.localPosition = position * Radius/radius;
    }
}
