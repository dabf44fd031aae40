/*
 * Runs the countdown shown before a round, a whole-second label on the child object that the
 * TwentyEightClient handlers start or stop. A non-negative time first checks the local player's
 * coins against the room's bound. Below it, the session is dropped, the other seats are cleared
 * and a top-up warning is shown. Otherwise the panel is shown and the single named coroutine is
 * restarted, while a negative time cancels and hides it.
 */
using System.Collections;
using UnityEngine;

public class CutDownController : MonoBehaviour
{
    public static CutDownController instance;

    private UILabel cutdown;//计时器文本
    /// <summary>
    /// Seconds gathered since the last label change; StartCutDown subtracts 1 each time a full
    /// second passes.
    /// </summary>
    private float time;
    private void Awake()
    {
        instance = this;
    }
    void Start()
    {
        // Expects the label on the first child; the panel stays hidden until CutDown shows it.
        cutdown = transform.GetChild(0).GetComponent<UILabel>();
        this.gameObject.SetActive(false);
    }

    public void CutDown(float time)
    {
        //大于等于0的时候开始计时
        if (time >= 0)
        {
            // Before any countdown the local seat's balance is checked, and coins below the bound
            // end the session instead.
            if (TwentyEightClient.instance[TwentyEightClient.instance.theClientID].coins < _28Data.GetCustomBound())
            {
                PlayerIOBlackJackRoomSessionManager.Instance.Disconnect();

                ClientMap[] clients = TwentyEightClient.instance.clientMaps;

                // Every seat other than the local one gets an empty serverID, which Initialize
                // turns into a hidden, cleared seat.
                for (int i = 0; i < 3; i++)
                {
                    if (clients[i].clientID != TwentyEightClient.instance.theClientID)
                    {
                        clients[i].serverID = string.Empty;
                        clients[i].Initialize();
                    }
                }

                // Both warning actions call ReturnButton.
                WarnningStruct ws = new WarnningStruct(string.Empty, "金币不足，请充值",
                    () => { _28Buttons.instance.ReturnButton(); },
                    () => { _28Buttons.instance.ReturnButton(); },
                    1, 0);
                WarnningUI.AddWarnning(ws);
            }
            else
            {
                // The object is activated first because a coroutine cannot start on an inactive
                // object; the string name lets StopCoroutine end the earlier run, so only one
                // countdown runs.
                this.gameObject.SetActive(true);
                StopCoroutine("StartCutDown");
                StartCoroutine("StartCutDown", time);
            }
        }
        else
        {//小于0的时候结束计时
            StopCoroutine("StartCutDown");
            this.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// 开始倒计时
    /// </summary>
    IEnumerator StartCutDown(float time)
    {
        this.time = 0;
        cutdown.text = ((int)time).ToString();
        while (true)
        {
            yield return new WaitForEndOfFrame();
            this.time += Time.deltaTime;
            if (this.time > 1)
            {
                // Each full second lowers the count: from 5 the label reads 4, 3, 2, 1, then 0,
                // and the loop ends with the panel left visible. A start of 0 drops below zero
                // instead and hides the object, which also stops the coroutine.
                time--;
                this.time--;
                if ((int)time >= 0)
                {
                    cutdown.text = ((int)time).ToString();
                    if ((int)time == 0)
                    {
                        break;
                    }
                }
                else
                {
                    gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// 关闭倒计时
    /// </summary>
    public void Close()
    {
        // Deactivating the object also stops StartCutDown.
        gameObject.SetActive(false);
    }
}
