/*
 * Shows a badge that pops from 0.1 to full scale, then after 3 seconds shrinks to 0.65 while its
 * position tween plays. Start caches the tweens and hides the badge. SetActive(true) rewinds both
 * tweens and restarts the animation; SetActive(false) stops it and hides the badge.
 */
using UnityEngine;
using System.Collections;

public class _28AllIn : MonoBehaviour
{
    private TweenScale ts;
    private TweenPosition tt;
    [SerializeField]
    private Transform iconPosition;


    private UISprite sprite;
    private Vector3 strPos;

    // Use this for initialization

    void Start()
    {
        ts = GetComponent<TweenScale>();
        tt = GetComponent<TweenPosition>();
        sprite = GetComponent<UISprite>();
        strPos = transform.position;
        SetActive(false);
    }

    public void SetActive(bool active)
    {
        if (active)
        {
            ts.ResetToBeginning();
            tt.ResetToBeginning();
            gameObject.SetActive(true);
            // Started by name so that StopCoroutine("Animate") can stop it.
            StartCoroutine("Animate");
        }
        else
        {
            StopCoroutine("Animate");
            gameObject.SetActive(false);
        }
    }

    IEnumerator Animate()
    {
        ts.from = Vector3.one * 0.1f;
        ts.to = Vector3.one;
        ts.PlayForward();

        yield return new WaitForSeconds(3);

        ts.from = Vector3.one;
        ts.to = Vector3.one * 0.65f;
        ts.PlayForward();
        tt.PlayForward();
    }
}
