/*
 * Represents a numbered ball whose sprite is picked by id from the static name table, with a
 * position tween that moves it between seats. Balls with a non-zero id register in a static id
 * dictionary on Start, which GetBallFromID and ResetBallsPosition read; destroying any ball clears
 * the dictionary. The start position is captured on the first move or reset, so ResetPosition
 * returns the ball there and under its original parent. Callbacks on the tween's finished list run
 * when a move ends or through ExcuteCallBack.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(TweenPosition))]
public class _28BallUnit : MonoBehaviour
{
    /// <summary>
    /// Indexed by id, so ids must lie from 0 to 15.
    /// </summary>
    public static string[] name = new string[] {
    "ball_0",
    "ball_1",
    "ball_2",
    "ball_3",
    "ball_4",
    "ball_5",
    "ball_6",
    "ball_7",
    "ball_8",
    "ball_9",
    "ball_10",
    "ball_11",
    "ball_12",
    "ball_13",
    "ball_14",
    "ball_15"
    };

    private static Dictionary<int, _28BallUnit> dic = new Dictionary<int, _28BallUnit>();

    private TweenPosition tween;

    [SerializeField]
    private int _id;
    private Vector3 startPosition;
    private Transform parentT;
    private UISprite sprite;

    /// <summary>
    /// 复制出来的球，用于展示时
    /// </summary>
    private static List<_28BallUnit> cloneBalls = new List<_28BallUnit>();

    private static bool hasInitialize = false;

private bool isNull = true;

    public int id
    {
        get
        {
            return _id;
        }
    }
    void OnDestroy()
    {
        hasInitialize = false;
        dic.Clear();
        hasInitialize = false;
    }
    void Start()
    {
        if (!hasInitialize)
        {
            // The first ball to start, whether ever or after a destroy, replaces the shared
            // dictionary.
            dic = new System.Collections.Generic.Dictionary<int, _28BallUnit>();
            hasInitialize = true;
        }
        tween = GetComponent<TweenPosition>();
        var sprite = GetComponent<UISprite>();
        sprite.spriteName = name[id];
        parentT = transform.parent;
        if (id != 0)
        {
            // Balls with id 0 are not registered; a duplicate id makes Add throw.
            dic.Add(_id, this);
        }
    }

    void Initialize()
    {
        startPosition = transform.localPosition;
        isNull = false;			
    }

    /// <summary>
    /// obj.id==ID
    /// 改变球的编号
    /// </summary>
    public void ChangeID(int ID)
    {
        Debug.LogError("changeid=" + ID);
        _id = ID;
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
        }
        // The sprite follows the new id, but the dictionary entry stays under the id registered at
        // Start.
        sprite.spriteName = name[ID];
    }

    public void ExcuteCallBack()
    {
        EventDelegate.Execute(tween.onFinished);
    }
    /// <summary>
    /// 移动到指定位置，位置为父节点下的某一节点中的位置
    /// </summary>
    public void MoveTo(Transform point, EventDelegate.Callback act = null)
    {
        if (isNull)
        {
            Initialize();
        }
        // Reparenting keeps the world position, so the tween runs from the ball's new local
        // position to the point's local position.
        transform.parent = point.parent;
        tween.to = point.localPosition;
        transform.localScale = Vector3.one;
        tween.from = transform.localPosition;
        EventDelegate.Add(tween.onFinished, act);
        tween.PlayForward();
    }
    /// <summary>
    /// 回调方法，用于做其他动作，当所有动作之间相互等待执行时使用
    /// </summary>
    public void SetCallBack(EventDelegate.Callback act)
    {
        EventDelegate.Add(tween.onFinished, act);
    }
    /// <summary>
    /// 重置球的位置
    /// </summary>
    public void ResetPosition()
    {
        if (isNull)
        {
            Initialize();
        }
        tween.ResetToBeginning();
        transform.parent = parentT;
        transform.localPosition = startPosition;
        tween.onFinished.Clear();
    }

    /// <summary>
    /// 根据球编号获取对应的球
    /// </summary>
    public static _28BallUnit GetBallFromID(int id, bool isHideBall = false)
    {
        // An id that is not registered, including 0, makes the indexer throw KeyNotFoundException.
        return dic[id];
    }
    /// <summary>
    /// 开始后调用，重置球的位置
    /// </summary>
    public static void ResetBallsPosition()
    {
        // Only registered balls with a non-zero id are reset, and their finished handlers are
        // cleared.
        foreach (var bu in dic)
        {
            bu.Value.ResetPosition();
            bu.Value.tween.onFinished.Clear();
        }
    }
}
