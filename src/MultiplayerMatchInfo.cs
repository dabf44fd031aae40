/*
 * Fills in two role panels, their names and levels, from the shared match data when the component
 * wakes. Slot 0 always shows the local player's own data.
 */
using UnityEngine;

public class MultiplayerMatchInfo : MonoBehaviour 
{
    public UILabel info;
    public UILabel fundCount;
    public UISprite fundIcon;

    public MultiplayerMatchRoleInfo matchRole1Info;
    public MultiplayerMatchRoleInfo matchRole2Info;

    private MultiplayerMatchAssets matchAssets;

    public string role1name;
    public string role2name;

    void Awake()
    {
        matchAssets = DataManager.Instance.MatchAssets;
        // Skips setup when either panel's index is above the player array length.
        if (matchRole1Info.index > matchAssets.playerList.Length || matchRole2Info.index > matchAssets.playerList.Length)
        {
            return;
        }
        InitRoleInfo();
    }

    public void InitRoleInfo()
    {
        // Slot 0 reads name and level from the local player data rather than from the match list.
        if (matchRole1Info.index == 0)
        {
            role1name = PlayerDataManager.Instance.currRoledata.userbase.NickName;
            matchRole1Info.roleLevel.text = PlayerDataManager.Instance.currRoledata.userbase.Level.ToString();
        }
        else
        {
            matchRole1Info.roleLevel.text = matchAssets.playerList[matchRole1Info.index].userbase.Level.ToString();
            role1name = matchAssets.playerList[matchRole1Info.index].userbase.NickName;
        }

        role2name = matchAssets.playerList[matchRole2Info.index].userbase.NickName;
        matchRole2Info.roleLevel.text = matchAssets.playerList[matchRole2Info.index].userbase.Level.ToString();
        // Names are stored in the fields either way but only written to labels when the first
        // panel has a name label assigned.
        if (matchRole1Info.roleName != null)
        {
            matchRole1Info.roleName.text = role1name;
            matchRole2Info.roleName.text = role2name;
        }
    }
}
