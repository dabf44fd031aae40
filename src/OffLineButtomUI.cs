/*
 * Logs OffLine through LogHelper when its button handler fires.
 */
using UnityEngine;

public class OffLineButtomUI : BaseUI
{
    public void OnPressOffLineButtomHandler()
    {
        LogHelper.Instance.Log("OffLine");
    }
}
