/*
 * Deals one hidden ball to each registered seat. Start collects the _28BallUnit on each child in
 * order. ClientRegister then pairs the next ball with a seat's target transform, seat map and
 * callbacks, and advances a shared index. SendHideBall either moves the paired balls with a
 * stagger or places them at once, hands each seat its ball, and resets the index and targets.
 * CloseUI later clears the seats and plays the tweens back, which resets every ball; registrations
 * must come before the send and must not outnumber the child balls.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

public class HideBallArea : MonoBehaviour
{
    private TweenPosition tp;

    /// <summary>
    /// Counts registrations since the last send; it is both the next ball to hand out and the loop
    /// bound when sending.
    /// </summary>
    private int index;
    private List<_28BallUnit> hideBall = new List<_28BallUnit>();
    private List<Transform> point = new List<Transform>();
    private List<ClientMap> client = new List<ClientMap>();

    [SerializeField]
    private TweenPosition pubTW;

    /// <summary>
    /// 第一个客户端，用于在开始时启动
    /// </summary>
    public ClientMap firstClient;

    public HideBallArea()
    {
       
    }
    public static HideBallArea instance;
    void Awake()
    {
        HideBallArea.instance = this;
    }

    void Start()
    {
        for (int i = 0; i < transform.childCount; i++)
        {
            hideBall.Add(transform.GetChild(i).GetComponent<_28BallUnit>());
        }
        tp = GetComponent<TweenPosition>();
    }

    /// <summary>
    /// 注册客户端,id 为owner的id
    /// </summary>
    public void ClientRegister(Transform hideBallPos, EventDelegate.Callback callback, ClientMap client, int id = 0)
    {
        // When an id is given, a callback is queued that assigns it. The callback gives the id
        // to the ball matched to this seat.
        if (id != 0)
        {
            // The index is copied into a local so the lambda keeps this seat's ball; by the time
            // the callback runs, the field has moved on.
            int ballIndex = index;
            hideBall[index].SetCallBack(() =>
            {
                hideBall[ballIndex].ChangeID(id);
            });
        }
        // Callbacks sit on the ball's tween finished list, so they run when its move ends or when
        // ExcuteCallBack fires them directly.
        hideBall[index].SetCallBack(callback);
        point.Add(hideBallPos);
        this.client.Add(client);
        index++;
    }

    public void SendHideBall(bool useAnimate = true)
    {
        if (useAnimate)
            StartCoroutine(Send());
        else
        {
            // Instant path: each ball is reparented to the target's parent and placed at its local
            // position, then its callbacks are run directly because no move tween plays.
            tp.onFinished.Clear();
            pubTW.onFinished.Clear();
            for (int i = 0; i < index; i++)
            {
                hideBall[i].transform.parent = point[i].parent;
                hideBall[i].transform.localPosition = point[i].localPosition;
                tp.PlayForward();
                pubTW.PlayReverse();
                client[i].hideBallUnit = hideBall[i];
                hideBall[i].ExcuteCallBack();
            }
            // Resetting index and point makes the next deal start from ball 0; the seat list is
            // cleared only in CloseUI.
            index = 0;
            point.Clear();
        }
    }
    /// <summary>
    /// 动画发牌过程
    /// </summary>
    IEnumerator Send()
    {
        tp.onFinished.Clear();
        pubTW.onFinished.Clear();

        for (int i = 0; i < index; i++)
        {
            // Balls leave 0.8 s apart, so with three seats the last one starts 2.4 s after the
            // call.
            yield return new WaitForSeconds(0.8f);
            hideBall[i].MoveTo(point[i]);
            client[i].hideBallUnit = hideBall[i];
        }
        index = 0;
        point.Clear();
        // firstClient acts once every ball has been sent off, before the two area tweens play 0.6
        // s apart.
        if (firstClient != null)
            firstClient.Action();

        yield return new WaitForSeconds(0.6f);
        tp.PlayForward();
        yield return new WaitForSeconds(0.6f);
        pubTW.PlayReverse();
    }
    /// <summary>
    /// 开始游戏后被调用
    /// </summary>
    public void CloseUI()
    {
        client.Clear();
        StartCoroutine(StartG());
    }

    IEnumerator StartG()
    {
        tp.onFinished.Clear();
        pubTW.onFinished.Clear();
        // The handler runs once the tween has finished reversing. It resets every ball to id 0,
        // puts it back at its start.
        EventDelegate.Add(tp.onFinished, () =>
        {
            foreach (var ball in hideBall)
            {
                ball.ChangeID(0);
                ball.ResetPosition();
                ball.transform.localPosition = Vector3.zero;
            }
        });

        // The reset handler fires when this reverse play finishes; pubTW plays forward 0.6 s
        // later.
        tp.PlayReverse();
        yield return new WaitForSeconds(0.6f);
        pubTW.PlayForward();
    }

}
