/*
 * Two button handlers that tear down the main menu's panels and open a matching screen.
 * ShowSingleMatch opens role matching. ShowMultiplayerMatch opens the multiplayer start screen and
 * also calls update(0, 1) on the match assets. Each destroys its own 3D panel variant along with
 * the shared corner and center panels.
 */
using UnityEngine;

public class LevelSelect : MonoBehaviour
{
    public void ShowSingleMatch()
    {
        UIManager.Instance.DestroyUI("MainRightTopUI");
        UIManager.Instance.DestroyUI("MainLeftTopUI");
        UIManager.Instance.DestroyUI("MainLeftBottomUI");
        UIManager.Instance.DestroyUI("MainCenter2DUI");
        UIManager.Instance.DestroyUI("MainSingleMatch3DUI");
        UIManager.Instance.CreateUI("RoleMatchingUI");
    }

    public void ShowMultiplayerMatch()
    {
        UIManager.Instance.DestroyUI("MainRightTopUI");
        UIManager.Instance.DestroyUI("MainLeftTopUI");
        UIManager.Instance.DestroyUI("MainLeftBottomUI");
        UIManager.Instance.DestroyUI("MainCenter2DUI");
        UIManager.Instance.DestroyUI("MainMultiplayerMatch3DUI");
        UIManager.Instance.CreateUI("MultiplayerStarting");
        DataManager.Instance.MatchAssets.update(0, 1);
    }
}
