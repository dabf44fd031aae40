/*
 * Turns vertical touch drags inside a rectangle into fine cue-angle adjustments. Start fixes the
 * rectangle in logical coordinates. While the game is unpaused and it is the local player's turn,
 * Update starts a drag only when touch 0 begins inside that rectangle. Each frame's vertical
 * movement then rotates the icon and goes to the cue controller, and on release cue control
 * returns and the adjustment is counted.
 */
using UnityEngine;

public class AngleFinetune : BaseUI
{

    public TweenPosition AngleTweenPos;
    public UITexture icon;

    public BoxCollider SprBG;

    public GameObject mark;

    Vector3 DragTempV3;
    bool DragOnPressed = false;
    float moveDis;

    Vector2 leftBottom;
    Vector2 rightTop;

    public GameObject Tutorial2Obj;

    public const int MaxLength = 300;
    /// <summary>
    /// 小球上下微调过的次数，当微调没5次，就成就进度累加。
    /// </summary>
    int Fine_Count;

    // Use this for initialization
    void Start()
    {
        // The rectangle's x range uses twice the parent's local x plus this object's own x, while
        // y uses only this object's local y. Example: parent x 100, local x 50 and collider width
        // 60 give x from 220 to 280.
        float leftX = 2 * transform.parent.localPosition.x;
        leftBottom = new Vector2(leftX + transform.localPosition.x - SprBG.size.x / 2, transform.localPosition.y - SprBG.size.y / 2);
        rightTop = new Vector2(leftX + transform.localPosition.x + SprBG.size.x / 2, transform.localPosition.y + SprBG.size.y / 2);
    }

    public override void Show()
    {
        HidePointMask();
        NGUITools.SetActive(Tutorial2Obj, false);
    }

    public void HidePointMask()
    {
        NGUITools.SetActive(mark, false);
    }

    void Update()
    {
        if (NewGameManager.Instance.GamePause)
        {
            return;
        }
        // Writes only when the mark's state disagrees with the turn, so the mark ends up shown
        // exactly when it is not the local player's turn.
        if (DataManager.Instance.IsMyTurn == NGUITools.GetActive(mark))
        {
            NGUITools.SetActive(mark, !DataManager.Instance.IsMyTurn);
        }

        if (!DataManager.Instance.IsMyTurn || NewGameManager.Instance.GameOver)
            return;

        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Began)
            {

                DragTempV3 = UIManager.Instance.GetLogicPositionFromScreenPosition(Input.GetTouch(0).position);
                // A touch that begins outside the rectangle is ignored and the cue stays under
                // normal control.
                if (DragTempV3.x <= rightTop.x && DragTempV3.x >= leftBottom.x
                && DragTempV3.y <= rightTop.y && DragTempV3.y >= leftBottom.y)
                {
                    moveDis = DragTempV3.y;
                    DragOnPressed = true;
                    NewGameManager.Instance.CanControlCue = false;
                }
            }

        if (Input.touchCount > 0)
            if (Input.GetTouch(0).phase == TouchPhase.Ended)
            {
                // Only a drag that began inside the rectangle counts. DragOnPressed is cleared
                // before the drag block below, so movement in the release frame itself is not
                // applied.
                if (DragOnPressed)
                {
                    if (TutorialLogicHelper.Instance.ChangeToNextState(3, false))
                    {
                        UIManager.Instance.SetActive(Tutorial2Obj, false);
                    }
                    NewGameManager.Instance.CanControlCue = true;
                    Fine_Count++;
                    // Fires only when the count reaches exactly 5. The counter is never reset
                    // here, so later releases do not fire it again.
                    if (Fine_Count == 5)
                    {
                        Eventmanager.Instance.AddState(AchievementsEventType.FineAdjustAngle);
                    }
                }
                DragOnPressed = false;
            }

        if (DragOnPressed)
            if (Input.touchCount > 0)
            {

                DragTempV3 = new Vector3(Input.GetTouch(0).position.x, Input.GetTouch(0).position.y);
                DragTempV3 = UIManager.Instance.GetLogicPositionFromScreenPosition(DragTempV3);
                // This is a per-frame delta, not a total. Previous y 100 and current y 110 give
                // dragV 10, which turns the icon by -2.8 degrees and passes 0.035 to SetCueAngle.
                // On the Began frame the same touch point gives 0, so nothing moves.
                float dragV = DragTempV3.y - moveDis;
                moveDis = DragTempV3.y;
                if (dragV != 0)
                {
                    this.icon.transform.localEulerAngles = new Vector3(this.icon.transform.localEulerAngles.x, this.icon.transform.localEulerAngles.y, this.icon.transform.localEulerAngles.z - dragV * 0.28f);
					NewCueController cueController = NewGameManager.Instance.m_kTableController.CueController;
					cueController.SetCueAngle (dragV*0.0035f);
                }
            }


    }

    public void ShowIn()
    {
        AngleTweenPos.PlayReverse();
    }

    public void HideOut()
    {
        AngleTweenPos.PlayForward();
    }

    public void SetUIShow()
    {
        // Only ever activates the object; it does not hide it when the condition fails.
        if (DataManager.Instance.IsMyTurn || DataManager.Instance.GameType == GameType.TutorialMode)
        {
            this.transform.gameObject.SetActive(true);
        }
    }

}
