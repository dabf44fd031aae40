/*
 * Decides and shows the winner among two or three seats. A seat's total is its count plus its
 * hidden ball id, and the highest total not above 28 wins; a single winner fires the callback
 * straight away. A tie, or no total at 28 or under, goes to DisplayBallNumber, which compares
 * public ball counts and frames the seat with the most balls. If that ties as well, each tied seat
 * is framed; when their frame tweens have finished, DisplayMaxBall frames the highest single
 * public ball. The callback runs when the final frame finishes, and CloseFram hides it 1.5 s later
 * and clears every tween's handlers.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;


public class JudgmentController : MonoBehaviour
{
    public static JudgmentController instance;

    private int ballWidth;
    private int ballHeight;
    private UISprite ballUnitSprite;

    private UISprite[] box;
    private TweenScale[] tween;

    /// <summary>
    /// Start multiplies these by the ball's local scale, so frames shrink from 3 times the ball's
    /// scale down to the ball's scale.
    /// </summary>
    private Vector3 scale = Vector3.one * 3;
    private Vector3 last = Vector3.one * 1;

    private float intervalTime = 1.5f;
    private Vector3 ballScale;
    private EventDelegate.Callback callback;
    /// <summary>
    /// invokeCount is the number of tied frames that must finish; callCount counts their finishes
    /// in DisplayMaxBall.
    /// </summary>
    private int invokeCount;
    private int callCount;
    void Awake()
    {
        JudgmentController.instance = this;
    }
    void Start()
    {
        // Size and scale are read from the ball with id 1 through the static dictionary, which is
        // filled in each ball's Start, so that ball must have started first.
        ballUnitSprite = _28BallUnit.GetBallFromID(1).GetComponent<UISprite>();
        ballWidth = ballUnitSprite.width;
        ballHeight = ballUnitSprite.height;
        ballScale = ballUnitSprite.transform.localScale;
        scale = new Vector3(scale.x * ballScale.x, scale.y * ballScale.y, scale.z * ballScale.z);
        last = new Vector3(last.x * ballScale.x, last.y * ballScale.y, last.z * ballScale.z);
        // Only three frames are allocated, so the child loop expects at most three children.
        box = new UISprite[3];
        tween = new TweenScale[3];
        for (int i = 0; i < transform.childCount; i++)
        {
            box[i] = transform.GetChild(i).GetComponent<UISprite>();
            tween[i] = box[i].GetComponent<TweenScale>();
            box[i].gameObject.SetActive(false);
        }
    }

    public void JudgResult(EventDelegate.Callback callback, params ClientMap[] clients)
    {
        // With fewer than two seats the method returns without running the callback.
        if (clients.Length == 0 || clients.Length == 1)
        {
            return;
        }
        this.callback = callback;
        //计算点数
        int[] counts = new int[clients.Length];
        for (int i = 0; i < counts.Length; i++)
        {
            counts[i] = clients[i].count + clients[i].hideBallID;
        }
        //判断最大点数
        int maxCount = -1;
        List<ClientMap> maxCounts = new List<ClientMap>();
        for (int i = 0; i < counts.Length; i++)
        {
            // Starting at -1 with >= keeps the highest total not above 28: totals 30, 25, 27 give
            // 27, and 30 is ignored.
            if (counts[i] <= 28 && counts[i] >= maxCount)
            {
                maxCount = counts[i];
            }
        }
        //筛选最大点数的客户端
        for (int i = 0; i < counts.Length; i++)
        {
            if (counts[i] == maxCount)
            {
                maxCounts.Add(clients[i]);
            }
        }
        Debug.LogError("count==" + maxCounts.Count);
        // Exactly one best total calls the callback at once, with no frame shown.
        switch (maxCounts.Count)
        {
            case 1:
                if (this.callback != null)
                {
                    this.callback();
                }
                break;
            case 0:
                // No valid total is settled by the public ball count of all the seats passed in.
                DisplayBallNumber(clients);
                break;
            case 2:
            case 3:

                // A tie is settled by the public ball count of the seats sharing the best total.
                DisplayBallNumber(maxCounts.ToArray());
                break;
            // Four or more seats sharing the best total only log.
            default:
                Debug.LogError("判断最大分数的逻辑有误");
                break;
        }
    }


    /// <summary>
    /// Sizes are one ball larger than the argument: GetFramWidth(5) is 6 ball widths and
    /// GetFramHeight(1) is 2 ball heights.
    /// </summary>
    int GetFramWidth(int column)
    {
        return ballWidth * (column + 1);
      }
    int GetFramHeight(int row)
    {
        return ballHeight * (row + 1);
    }

    void DisplayBallNumber(params ClientMap[] clients)
    {
        // Counters reset on each judgment; invokeCount stays 0 for an outright winner, so
        // DisplayMaxBall is never reached on that path.
        invokeCount = 0;
        callCount = 0;
        int[] publicBallNumbers = new int[clients.Length];
        for (int i = 0; i < publicBallNumbers.Length; i++)
        {
            publicBallNumbers[i] = clients[i].pubBallNumber;
        }
        // Starting at 0 with >= picks the largest count, and every seat with that count is
        // collected: counts 4, 4, 2 select the first two seats.
        int maxNumber = 0;
        List<ClientMap> maxNumberClient = new List<ClientMap>();
        for (int i = 0; i < publicBallNumbers.Length; i++)
        {
            if (publicBallNumbers[i] >= maxNumber)
            {
                maxNumber = publicBallNumbers[i];
            }
        }
        for (int i = 0; i < publicBallNumbers.Length; i++)
        {
            if (publicBallNumbers[i] == maxNumber)
            {
                maxNumberClient.Add(clients[i]);
            }
        }
        switch (maxNumberClient.Count)
        {
            case 1:
                ShowBalls(maxNumberClient.ToArray());
                break;
            case 2:
            case 3:
                // Setting invokeCount to the number of tied seats makes DisplayMaxBall act only
                // when the last of their frame tweens has finished.
                invokeCount = maxNumberClient.Count;
                ShowBalls(maxNumberClient.ToArray());
                break;
            default:
                Debug.LogError("传入的客户端数量为==" + clients.Length);
                Debug.LogError("maxNumberClient  Count==" + maxNumberClient.Count);
                Debug.LogError("maxNumber==" + maxNumber);
                Debug.LogError("判断最多球数的逻辑有错误");
                break;
        }
    }

    void DisplayMaxBall(params ClientMap[] clients)
    {
        callCount++;
        // Earlier finishes return here; only the final one waits intervalTime and then frames a
        // single ball.
        if (callCount != invokeCount) return;
        StartCoroutine(ExcuteDelay(intervalTime, () =>
        {
            for (int i = 0; i < box.Length; i++)
            {
                box[i].gameObject.SetActive(false);
            }
            //当前最大球数
            int tempNumber = 0;
            int clientIndex = -1;
            int ballIndex = -1;
            // Strict > keeps the first seat and ball holding the highest id: seat 0 with {3,9} and
            // seat 1 with {9,2} yields seat 0, ball 1.
            for (int i = 0; i < clients.Length; i++)
            {
                for (int j = 0; j < clients[i].allPublicBall.Count; j++)
                {
                    if (clients[i].allPublicBall[j] > tempNumber)
                    {
                        tempNumber = clients[i].allPublicBall[j];
                        ballIndex = j;
                        clientIndex = i;
                    }
                }
            }
            ShowBall(clients[clientIndex], ballIndex);
        }));
    }

    void ShowBalls(params ClientMap[] clients)
    {
        for (int i = 0; i < clients.Length; i++)
        {
            // The i-th tied seat uses frame i.
            UISprite temp = box[i];
            TweenScale ts = tween[i];

            ts.ResetToBeginning();
            // The centre is computed in the ball row's parent space, set there, and then
            // reparented to this object, which keeps the world position.
            ts.transform.parent = clients[i].allBallPosition[1].parent;
            ts.transform.localPosition = GetLocalCenter(false, clients[i].pubBallNumber, clients[i].allBallPosition);
            // More than five public balls get a two-row frame 6 balls wide; otherwise one row
            // sized to the count, so 3 balls give 4 widths by 2 heights.
            if (clients[i].pubBallNumber - 5 > 0)
            {

                //转换比率
                temp.height = GetFramHeight(2);
                temp.width = GetFramWidth(5);
            }
            else
            {
                //转换比率
                temp.height = GetFramHeight(1);
                temp.width = GetFramWidth(clients[i].pubBallNumber);
            }
            ts.transform.parent = transform;

            ts.from = scale;
            ts.to = last;
            // With several seats each finish reports to DisplayMaxBall; a lone seat runs the
            // callback and then schedules its own close.
            if (clients.Length > 1)
            {
                EventDelegate.Add(ts.onFinished, () =>
                {
                    DisplayMaxBall(clients);
                });
            }
            else
            {
                if (callback != null)
                {
                    EventDelegate.Add(ts.onFinished, callback);
                }
                EventDelegate.Add(ts.onFinished, () =>
                {
                    StartCoroutine(CloseFram(ts.gameObject, intervalTime));
                });
            }
            ts.gameObject.SetActive(true);
            ts.PlayForward();
        }
    }

    void ShowBall(ClientMap client, int ballIndex)
    {
        tween[0].ResetToBeginning();
        UISprite temp = box[0];
        tween[0].onFinished.Clear();
        // Position slots are offset by one, so public ball j sits at index j+1, matching
        // GetLocalCenter skipping index 0.
        Transform ballpos = client.allBallPosition[ballIndex + 1];
        temp.transform.parent = ballpos.parent;
        temp.transform.localPosition = ballpos.localPosition;
        temp.transform.parent = transform;

        //轉換比率
        temp.width = ballWidth * 2;
        temp.height = ballWidth * 2;

        tween[0].from = scale;
        tween[0].to = Vector3.one;
        if (callback != null)
        {
            EventDelegate.Add(tween[0].onFinished, callback);
        }
        EventDelegate.Add(tween[0].onFinished, () =>
        {
            StartCoroutine(CloseFram(temp.gameObject, intervalTime));
        });
        temp.gameObject.SetActive(true);
        tween[0].PlayForward();
    }

    /// <summary>
    /// Up to five points are averaged. More points are treated as two rows of five: x averages the
    /// first five, and y adds every fifth point (the row starts) and divides by 2, so seven points
    /// take y from points 0 and 5.
    /// </summary>
    Vector3 GetCenter(params Vector3[] pos)
    {
        Vector3 center = Vector3.zero;
        if (pos.Length <= 5)
        {
            for (int i = 0; i < pos.Length; i++)
            {
                center = center + pos[i];
            }
            return center / pos.Length;
        }
        float x = 0;
        float y = 0;
        for (int i = 0; i < 5; i++)
        {
            x += pos[i].x;
        }
        for (int i = 0; i < pos.Length; i += 5)
        {
            y += pos[i].y;
        }
        center = new Vector3(x / 5f, y / 2f);
        return center;
    }

    Vector3 GetLocalCenter(bool caculateFirstPos, int count, params Transform[] pos)
    {
        // Copies count positions, starting at index 0 when caculateFirstPos is true and at index 1
        // otherwise.
        Vector3[] ball = new Vector3[count];
        if (caculateFirstPos)
        {
            for (int i = 0; i < count; i++)
            {
                ball[i] = pos[i].localPosition;
            }
        }
        else
        {
            for (int i = 0; i < count; i++)
            {
                ball[i] = pos[i + 1].localPosition;
            }

        }
        Vector3 parentSpawn = GetCenter(ball);
        return parentSpawn;
    }

    IEnumerator CloseFram(GameObject go, float delayTime)
    {
        yield return new WaitForSeconds(delayTime);
        go.gameObject.SetActive(false);
        // Clears the handlers of all three tweens, not only the one just hidden.
        for (int i = 0; i < tween.Length; i++)
        {
            tween[i].onFinished.Clear();
        }
    }
    IEnumerator ExcuteDelay(float delayTime, EventDelegate.Callback callback)
    {
        yield return new WaitForSeconds(delayTime);
        callback();
    }


    void OnDestroy()
    {
        JudgmentController.instance = null;
    }
}
