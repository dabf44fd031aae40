/*
 * One player's panel in a multiplayer match view, tied to a slot of the shared player list;
 * pressing it opens the role-info popup.
 */
using UnityEngine;

public class MultiplayerMatchRoleInfo : MonoBehaviour 
{
    public int index;
    public UISprite roleIcon;
    public UILabel roleLevel;
    public UISprite roleMask;
    public UILabel roleName;
    public UISprite roleCup;
    public UISprite roleFarme;

    public void Init()
    {
        // Init returns early, changing nothing, when index is above the player array length.
        if (index > DataManager.Instance.MatchAssets.playerList.Length)
        {
            return;
        }

        roleMask.gameObject.SetActive(false);
        roleCup.gameObject.SetActive(false);

        // The frame is shown only on the slot whose server ID equals the local player's, marking
        // which panel is the local player.
        if (DataManager.Instance.MatchAssets.playerList[index].serverID.Equals(PlayerDataManager.Instance.currRoledata.serverID))
        {
            roleFarme.gameObject.SetActive(true);
        }
        else
        {
            roleFarme.gameObject.SetActive(false);
        }
    }
    public void OnPressRoleInfoUI()
    {
        UIManager.Instance.CreateUI("MatchRoleInfoUI");
    }
}
