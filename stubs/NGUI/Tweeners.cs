// Stand-in for NGUI: UITweener and TweenRotation/TweenAlpha/TweenPosition, run in their own Update over duration through animationCurve, then onFinished.
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once }

    public AnimationCurve animationCurve = new AnimationCurve(new Keyframe(0f, 0f, 0f, 1f), new Keyframe(1f, 1f, 1f, 0f));
    public Style style = Style.Once;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    [NonSerialized] bool mStarted;
    [NonSerialized] float mFactor;
    [NonSerialized] bool mForward = true;

    void Update()
    {
        float delta = Time.deltaTime;
        if (!mStarted)
        {
            delta = 0f;
            mStarted = true;
        }
        float amount = duration == 0f ? 1f : delta / duration;
        mFactor += mForward || duration == 0f ? amount : -amount;

        if (duration == 0f || mFactor > 1f || mFactor < 0f)
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else Sample(mFactor, false);
    }

    void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        // A curve without keys (an empty serialized curve) counts as linear.
        if (animationCurve != null && animationCurve.keys != null && animationCurve.keys.Length > 0)
            val = animationCurve.Evaluate(val);
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    // Runs from the next Update. (NGUI also samples at once; here a tween played after another one on
    // the same object never gets a frame ahead of it, so the later tween's end value is the one that stays.)
    public void Play(bool forward = true)
    {
        mForward = forward;
        if (!enabled)
        {
            enabled = true;
            mStarted = false;
        }
    }

    public void PlayForward() => Play(true);

    public void PlayReverse() => Play(false);
}

public class TweenRotation : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localRotation = Quaternion.Euler(new Vector3(
            Mathf.Lerp(from.x, to.x, factor), Mathf.Lerp(from.y, to.y, factor), Mathf.Lerp(from.z, to.z, factor)));
    }
}

// Fades the widget on the same object.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        UIWidget widget = GetComponent<UIWidget>();
        if (widget != null) widget.alpha = Mathf.Lerp(from, to, factor);
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished)
    {
        transform.localPosition = from * (1f - factor) + to * factor;
    }
}
