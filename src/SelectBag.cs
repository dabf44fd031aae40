/*
 * Handles a pocket-choice button: a press takes effect only on the local player's turn, hides a
 * shown tips panel after 2 s, marks the button green, refreshes the table's ball bags and sends
 * ReqSelectHole with this button's Id.
 */
using UnityEngine;

public class SelectBag : MonoBehaviour
{
    public bool ISelected = false;
    public UISprite Icon;

    public int Id = 0;
    public void OnPressHandler()
    {
        if (DataManager.Instance.IsMyTurn) {
            if(UIManager.Instance.ContainsUI("TipsInfoUI")){
                UIManager.Instance.StartCoroutine(TipsInfoUI.WaitHide(2.0f));
            }
            
            SelectIt();
            PlayerIORoomSessionManager.Instance.SendMsg(
                new Protocol.ReqSelectHole(Id));
        }
    }

    public void SelectIt()
    {
        ISelected = true;
        Icon.spriteName = "green-circle";

        NewGameManager.Instance.m_kTableController.RefreshBallBag();
    }
}
