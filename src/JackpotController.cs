/*
 * Displays the pot. Each stake placed becomes a chip sprite that flies from the player's position
 * to a random point inside a bounds label, and the running total appears when the chip lands. The
 * stake setter shows the current stake, or "MAX" in red when it equals maxStake. MoveToWinner
 * pulls every chip to the centre and, once the last one arrives, plays a particle effect toward
 * the winner. ReUse hides the chips, zeroes the total and restores the room stake; GlobalUI calls
 * it at the start and end of each game.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class JackpotController : MonoBehaviour
{

    public UILabel coinsDes;
    public UILabel coins2Des;

    private long coins;
    private Color red;
    private Color yellow;

    private ParticleSystemMove particle;


    [SerializeField]
    private GameObject coin;
    [SerializeField]
    private GameObject bounds;
    /// <summary>
    /// Grows by 2 for every chip, so each later chip's sprite and label draw above the earlier
    /// ones; ReUse sets it back to 0.
    /// </summary>
    private int depthDelta;
    /// <summary>
    /// Counts chips that have arrived during MoveToWinner.
    /// </summary>
    private int index;




    private List<TweenPosition> perStake = new List<TweenPosition>();

    private long _stake;
    public long maxStake = 25;
    private bool _otherCanDisplay;

    void Start()
    {
        red = new Color(206 / 255f, 53 / 255f, 74 / 255f, 255 / 255f);
        yellow = new Color(249 / 255f, 209 / 255f, 2 / 255f, 255 / 255f);
        coins2Des.color = yellow;
        particle = transform.GetChild(0).GetComponent<ParticleSystemMove>();
    }

    public long stake
    {
        get
        {
            return _stake;
        }

        set
        {
            _stake = value;
            // Compared by equality: with maxStake 25, a value of 25 shows a red "MAX", while 20
            // shows "20" in yellow.
            if (value == maxStake)
            {
                coins2Des.text = "MAX";
                coins2Des.color = red;
            }
            else
            {
                coins2Des.text = value.ToString();
                coins2Des.color = yellow;
            }
        }
    }

    public bool otherCanDisPlay
    {
        get
        {
            return _otherCanDisplay;
        }

        set
        {
            _otherCanDisplay = value;
        }
    }

    public void InputCoins(long coinsNumber, Transform from)
    {
        if (from != null)
        {
            // The chip is always taken from child 0 of bounds and then moved to the last sibling
            // slot, so successive calls rotate through the children.
            Transform trans = bounds.transform.GetChild(0);
            // Parenting under from's parent and copying its local position puts the chip on the
            // player; setting the parent back to bounds keeps that world position as the tween's
            // start.
            trans.parent = from.parent;
            trans.localPosition = from.localPosition;
            trans.parent = bounds.transform;
            trans.SetSiblingIndex(trans.parent.childCount - 1);
            UILabel bb = bounds.GetComponent<UILabel>();
            UISprite sp = trans.GetComponent<UISprite>();
            sp.spriteName = _28Data.GetStakeName(coinsNumber);
            sp.depth += depthDelta;
            UILabel lb = trans.GetChild(0).GetComponent<UILabel>();
            lb.text = coinsNumber.ToString();
            lb.depth += depthDelta;
            depthDelta += 2;


            TweenPosition tp = trans.GetComponent<TweenPosition>();
            tp.from = trans.transform.localPosition;
            // The target is uniform within the bounds label's rectangle around bounds' local
            // position: a width of 200 at x 0 gives x between -100 and 100.
            float x = UnityEngine.Random.Range(bounds.transform.localPosition.x - bb.width / 2, bounds.transform.localPosition.x + bb.width / 2);
            float y = UnityEngine.Random.Range(bounds.transform.localPosition.y - bb.height / 2, bounds.transform.localPosition.y + bb.height / 2);
            tp.to = new Vector3(x, y, 0);
            // The total rises at once, but the label updates only when each chip lands, so the
            // last chip to land shows the full total.
            coins += coinsNumber;


            EventDelegate.Add(tp.onFinished, () =>
            {
                coinsDes.text = coins.ToString();
            });
            perStake.Add(tp);
            trans.gameObject.SetActive(true);
            tp.PlayForward();
        }
        else
        {
            Debug.LogError("没使用投金币动画");
            // Without a source transform, the chip appears where it lies without moving, and the
            // total label updates immediately.
            Transform trans = bounds.transform.GetChild(0);
            UISprite sp = trans.GetComponent<UISprite>();
            sp.spriteName = _28Data.GetStakeName(coinsNumber);
            sp.depth += depthDelta;
            UILabel lb = trans.GetChild(0).GetComponent<UILabel>();
            lb.text = coinsNumber.ToString();
            lb.depth += depthDelta;
            depthDelta += 2;

            TweenPosition tp = trans.GetComponent<TweenPosition>();
            coins += coinsNumber;
            coinsDes.text = coins.ToString();
            perStake.Add(tp);
            trans.SetSiblingIndex(trans.parent.childCount - 1);
            trans.gameObject.SetActive(true);
        }
    }

    public void MoveToWinner(Transform coinTransform)
    {
        Debug.Log("ParticleMoveToWinner,invoking error if display again");
        foreach (TweenPosition tp in perStake)
        {
            // Each chip flies from its current spot to the local origin. The finished handler
            // counts arrivals, and when the count reaches the chip count it starts the particle
            // toward coinTransform with 10 as the third argument and resets the counter.
            tp.from = tp.transform.localPosition;
            tp.to = new Vector3(0, 0, 0);
            EventDelegate.Add(tp.onFinished, () =>
            {
                if (index++ == (perStake.Count - 1))
                {
                    particle.gameObject.SetActive(true);
                    particle.Play(particle.transform, coinTransform, 10);
                    index = 0;
                }
                tp.gameObject.SetActive(false);
            });
            tp.PlayForward();
        }
    }

    public void ReUse()
    {
        foreach (TweenPosition item in perStake)
        {
            // Handlers are cleared before rewinding, so earlier landing or winner callbacks do not
            // fire in the next game.
            item.onFinished.Clear();
            item.ResetToBeginning();
            item.gameObject.SetActive(false);
        }
        coinsDes.text = "0";
        coins = 0;
        // Going through the stake property also refreshes the stake label and its colour.
        stake = _28Data.GetRoomStake();
        coins2Des.color = yellow;
        perStake.Clear();
        index = 0;
        depthDelta = 0;
        particle.gameObject.SetActive(false);
    }
}
