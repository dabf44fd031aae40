/*
 * A click selects the first stake table and sends one join request to lobby 100; later clicks only
 * log a wait message.
 */
using UnityEngine;

public class _28Enter : MonoBehaviour
{

    bool loading = false;

    public void OnClick()
    {
        if (loading)
        {
            Debug.Log("已经申请加入房间,等待回复");
            return;
        }

        //100代表要加入的积分大厅
        _28Data.roomid = 0;
        PlayerIOBlackJackRoomSessionManager.Instance.JoinRoom(100);
        loading = true;
    }
}
