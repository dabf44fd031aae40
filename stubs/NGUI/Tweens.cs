// Stand-in for NGUI's tweens. A tween runs while enabled, over the engine's frames: after
// `delay` it moves from `from` to `to` (or back) over `duration` seconds of game time, sets the
// value on its object each frame, then switches itself off and fires onFinished once.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    /// <summary>Set in the inspector; curves are scene data, so tweens here run linearly.</summary>
    public AnimationCurve animationCurve;
    public float delay;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    /// <summary>A message sent to this object at the end, besides onFinished.</summary>
    public string callWhenFinished;

    float factor;          // 0 at from, 1 at to
    bool forward = true;
    bool running;          // past the start of this run (its delay counted)
    float waitLeft;

    /// <summary>Sets the value that lies at this point (0 from, 1 to) on the object.</summary>
    protected abstract void Sample(float at);

    /// <summary>Makes the object's present value the end of the tween.</summary>
    public abstract void SetEndToCurrentValue();

    void Update()
    {
        float delta = Time.deltaTime;
        if (!running)
        {
            running = true;
            waitLeft = delay;
        }
        if (waitLeft > 0f)
        {
            waitLeft -= delta;
            if (waitLeft > 0f) return;
            delta = -waitLeft;
        }
        float step = duration > 0f ? delta / duration : 1f;
        factor = Mathf.Clamp01(factor + (forward ? step : -step));
        Sample(factor);
        if (forward ? factor < 1f : factor > 0f) return;
        running = false;
        enabled = false;
        EventDelegate.Execute(onFinished);
        if (!string.IsNullOrEmpty(callWhenFinished))
            gameObject.SendMessage(callWhenFinished, null, SendMessageOptions.DontRequireReceiver);
    }

    public void Play(bool forward)
    {
        if (!enabled) running = false;
        this.forward = forward;
        enabled = true;
    }

    public void PlayForward() { Play(true); }

    public void PlayReverse() { Play(false); }

    public void Play() { Play(true); }

    /// <summary>Puts the tween back at the start of its direction, value included.</summary>
    public void ResetToBeginning()
    {
        running = false;
        factor = forward ? 0f : 1f;
        Sample(factor);
    }

    public void AddOnFinished(EventDelegate.Callback callback) { EventDelegate.Add(onFinished, callback); }

    public void RemoveOnFinished(EventDelegate entry) { onFinished.Remove(entry); }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float at) { transform.localPosition = Vector3.Lerp(from, to, at); }

    public override void SetEndToCurrentValue() { to = transform.localPosition; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void Sample(float at) { transform.localScale = Vector3.Lerp(from, to, at); }

    public override void SetEndToCurrentValue() { to = transform.localScale; }
}

/// <summary>Turns through the Euler angles from `from` to `to`, so whole turns are kept.</summary>
public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void Sample(float at) { transform.localEulerAngles = Vector3.Lerp(from, to, at); }

    public override void SetEndToCurrentValue() { to = transform.localEulerAngles; }
}

/// <summary>Fades the widget or panel on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;
    float own = 1f;  // kept when the object carries no widget or panel

    public float value
    {
        get
        {
            UIWidget widget = GetComponent<UIWidget>();
            if (widget != null) return widget.alpha;
            UIPanel panel = GetComponent<UIPanel>();
            return panel != null ? panel.alpha : own;
        }
        set
        {
            UIWidget widget = GetComponent<UIWidget>();
            UIPanel panel = GetComponent<UIPanel>();
            if (widget != null) widget.alpha = value;
            else if (panel != null) panel.alpha = value;
            else own = value;
        }
    }

    protected override void Sample(float at) { value = Mathf.Lerp(from, to, at); }

    public override void SetEndToCurrentValue() { to = value; }
}
