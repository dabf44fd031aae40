/*
 * Holds the player array for a multiplayer match and records, by slot index, which players won and
 * lost each reported result.
 */
using UnityEngine;
using System.Collections.Generic;

public class MultiplayerMatchAssets
{
    public RoleData[] playerList = new RoleData[8];

    public List<int> winnerList = new List<int>();

    public List<int> loserList = new List<int>();

    public void init(RoleData[] playerList)
    {
        this.playerList = playerList;
    }

    /// <summary>
    /// Matches IDs as strings against each slot's server ID; the lists only grow here, and a slot
    /// matching both IDs is added to both.
    /// </summary>
    public void update(int winnerID, int loserID)
    {
        for (int i = 0; i < playerList.Length; i++)
        {
            if (playerList[i].serverID.Equals(winnerID.ToString()))
            {
                winnerList.Add(i);
            }
            if (playerList[i].serverID.Equals(loserID.ToString()))
            {
                loserList.Add(i);
            }
        }
    }
}
