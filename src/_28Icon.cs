/*
 * Status icon over a seat that shows a fold or burst sprite, popping from 1.5 to normal scale. The
 * burst also plays voice 148, and the none type hides it. The tween and sprite are fetched lazily,
 * so DisplayIcon works before Start has run.
 */
using UnityEngine;

public class _28Icon : MonoBehaviour
{
    UISprite sprite;
    TweenScale ts;
    Vector3 strPos;

    // Use this for initialization
    void Start()
    {
        sprite = GetComponent<UISprite>();
        // An icon that DisplayIcon showed before Start already holds its tween and stays shown.
        bool shown = ts != null;
        ts = GetComponent<TweenScale>();
        strPos = transform.position;
        if (!shown)
            SetActive(false);
    }

    public void SetActive(bool active)
    {
        if (active)
        {
            // Fetching here lets DisplayIcon run before Start; Start then sees the tween already
            // set and leaves the icon shown.
            if (ts == null)
            {
                ts = GetComponent<TweenScale>();
            }
            // Resetting before setting the range makes each call replay the pop from the start.
            ts.ResetToBeginning();
            ts.from = Vector3.one * 1.5f;
            ts.to = Vector3.one;
            gameObject.SetActive(true);
            ts.PlayForward();
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    public void DisplayIcon(_28IconType type)
    {
        if (sprite == null)
        {
            sprite = GetComponent<UISprite>();
        }
        switch (type)
        {
            case _28IconType.none:
                SetActive(false);
                break;
            case _28IconType.fold:
                sprite.spriteName = "icon_fold";
                SetActive(true);
                break;
            case _28IconType.burst:
                sprite.spriteName = "icon_burst";
                AudioManager.Instance.PlayNumberVoice(148);
                SetActive(true);
                break;
        }
    }

}
