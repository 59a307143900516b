// Stand-in for NGUI: UITweener, TweenScale, TweenPosition, TweenAlpha.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Base of the NGUI tweens: moves a factor 0..1 over `duration` seconds (after `delay`) in Update with
/// Time.deltaTime and applies from + (to - from) * curve(factor). A Once tween disables itself at the
/// end and then runs onFinished (a callback may restart it with ResetToBeginning + enabled = true).
/// </summary>
public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay = 0f;
    public float duration = 1f;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float mFactor = 0f;
    float mDirection = 1f;
    bool mStarted = false;
    float mDelayLeft = 0f;

    protected virtual void Update()
    {
        float dt = Time.deltaTime;
        if (!mStarted) { mStarted = true; mDelayLeft = delay; }
        if (mDelayLeft > 0f)
        {
            mDelayLeft -= dt;
            if (mDelayLeft > 0f) return;
            dt = -mDelayLeft;
        }
        mFactor += (duration > 0f ? dt / duration : 1f) * mDirection;

        if (style == Style.Loop && (mFactor > 1f || mFactor < 0f))
            mFactor -= (float)Math.Floor(mFactor);
        else if (style == Style.PingPong && mFactor > 1f) { mFactor = 2f - mFactor; mDirection = -mDirection; }
        else if (style == Style.PingPong && mFactor < 0f) { mFactor = -mFactor; mDirection = -mDirection; }

        if (style == Style.Once && (mDirection > 0f ? mFactor >= 1f : mFactor <= 0f))
        {
            mFactor = mDirection > 0f ? 1f : 0f;
            Sample(mFactor);
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
        else Sample(mFactor);
    }

    public void Sample(float factor)
    {
        float f = factor;
        if (method == Method.EaseIn) f = 1f - (float)Math.Cos(f * Math.PI * 0.5);
        else if (method == Method.EaseOut) f = (float)Math.Sin(f * Math.PI * 0.5);
        else if (method == Method.EaseInOut) f = 0.5f - 0.5f * (float)Math.Cos(f * Math.PI);
        OnUpdate(f);
    }

    /// <summary>Applies the value at curve position f (0 = from, 1 = to).</summary>
    protected abstract void OnUpdate(float f);

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    /// <summary>Goes back to the start of the current direction (from when playing forward) and applies it; the delay runs again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor);
    }

    public void AddOnFinished(EventDelegate.Callback del) { EventDelegate.Add(onFinished, del); }
    public void RemoveOnFinished(EventDelegate del) { if (onFinished != null) onFinished.Remove(del); }

    /// <summary>Gets or adds the tween T on go and starts it forward from the beginning.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = NGUITools.AddMissingComponent<T>(go);
        comp.duration = duration;
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.enabled = true;
        return comp;
    }
}

/// <summary>Tweens transform.localScale.</summary>
public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    public Vector3 value { get { return transform.localScale; } set { transform.localScale = value; } }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }

    /// <summary>Scales go from its current scale to `scale` over duration seconds (at once when duration is 0).</summary>
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale comp = Begin<TweenScale>(go, duration);
        comp.from = comp.value;
        comp.to = scale;
        if (duration <= 0f) { comp.Sample(1f); comp.enabled = false; }
        return comp;
    }
}

/// <summary>Tweens transform.localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    public Vector3 value { get { return transform.localPosition; } set { transform.localPosition = value; } }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}

/// <summary>Tweens the alpha of the widget on the object, or of its panel when it has no widget.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    UIWidget mWidget;
    UIPanel mPanel;

    void Find()
    {
        if (mWidget != null || mPanel != null) return;
        mPanel = GetComponents<UIPanel>().Length > 0 ? GetComponent<UIPanel>() : null;
        if (mPanel == null) mWidget = GetComponent<UIWidget>();
    }

    public float value
    {
        get { Find(); return mWidget != null ? mWidget.alpha : mPanel != null ? mPanel.alpha : 1f; }
        set { Find(); if (mWidget != null) mWidget.alpha = value; else if (mPanel != null) mPanel.alpha = value; }
    }

    protected override void OnUpdate(float f) { value = from + (to - from) * f; }
}
