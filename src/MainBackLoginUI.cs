/*
 * Slides its panel in on Show. The back button disconnects the database server session.
 */
using UnityEngine;

public class MainBackLoginUI : BaseUI
{
    public TweenPosition ShowIn;

    public override void Show()
    {
        ShowIn.PlayForward();
    }

    public override void Hide()
    {
        base.Hide();
    }

    public void OnPressBackLoginHandler()
    {
        PlayerIODataBaseServerSessionManager.Instance.Disconnect();
    }
}
