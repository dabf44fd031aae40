/*
 * Pop-up label that scales in from 0.1 to full size, shows the given text and hides itself after 3
 * seconds. It starts hidden.
 */
using UnityEngine;
using System.Collections;

public class _28Hole : MonoBehaviour
{
    TweenScale ts;
    UILabel content;
    UISprite sprite;
    Vector3 strPos;

    // Use this for initialization
    void Start()
    {
        ts = GetComponent<TweenScale>();
        content = transform.GetChild(0).GetComponent<UILabel>();
        sprite = GetComponent<UISprite>();
        SetActive(false);
    }

    public void SetActive(bool active)
    {
        if (active)
        {
            gameObject.SetActive(true);
            // Stopping the pending hide by name means a new Display restarts the full 3-second
            // wait.
            StopCoroutine("CloseSelf");
            ts.ResetToBeginning();
        }
        else
        {
            StopCoroutine("CloseSelf");
            gameObject.SetActive(false);
        }
    }

    public void Display(string content)
    {
        SetActive(true);
        ts.from = Vector3.one * 0.1f;
        ts.to = Vector3.one;
        this.content.text = content;
        ts.PlayForward();
        StartCoroutine("CloseSelf", 3);
    }

    IEnumerator CloseSelf(float delay)
    {
        yield return new WaitForSeconds(delay);
        SetActive(false);
    }
}
