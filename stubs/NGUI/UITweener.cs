// Replacement for NGUI's UITweener (see NGUITools.cs): the base of the tweens. Once enabled it waits
// delay seconds, then moves a factor from 0 to 1 (or back when played in reverse) over duration seconds,
// hands each step to the tween (OnUpdate), and at the end runs onFinished and eventReceiver's
// callWhenFinished message.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    /// <summary>The tween whose onFinished is running.</summary>
    public static UITweener current;

    public Style style = Style.Once;
    public AnimationCurve animationCurve;
    public bool ignoreTimeScale = true;
    public float delay;
    public float duration = 1f;
    public int tweenGroup;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    public GameObject eventReceiver;
    public string callWhenFinished;

    bool mStarted;
    float mWaited;
    float mFactor;
    float mDirection = 1f;

    float amountPerDelta { get { return (duration > 0f ? 1f / duration : 1000f) * mDirection; } }

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!mStarted)
        {
            mStarted = true;
            mWaited = 0f;
        }
        if (mWaited < delay)
        {
            mWaited += delta;
            return;
        }

        mFactor += amountPerDelta * delta;
        if (style == Style.Loop)
        {
            if (mFactor > 1f) mFactor -= Mathf.Floor(mFactor);
            else if (mFactor < 0f) mFactor += 1f - Mathf.Floor(mFactor + 1f);
        }
        else if (style == Style.PingPong)
        {
            if (mFactor > 1f) { mFactor = 1f - (mFactor - 1f); mDirection = -1f; }
            else if (mFactor < 0f) { mFactor = -mFactor; mDirection = 1f; }
        }

        if (style == Style.Once && (duration == 0f || mFactor > 1f || mFactor < 0f))
        {
            mFactor = Mathf.Clamp01(mFactor);
            Sample(mFactor, true);
            enabled = false;
            Finished();
        }
        else Sample(mFactor, false);
    }

    /// <summary>Runs onFinished as NGUI does: from a list of its own, so that what the delegates add meanwhile (a new tween's
    /// callbacks) waits in a fresh list for the next end; the lasting delegates go back after them.</summary>
    void Finished()
    {
        UITweener previous = current;
        current = this;
        List<EventDelegate> running = onFinished;
        onFinished = new List<EventDelegate>();
        EventDelegate.Execute(running);
        foreach (EventDelegate del in running)
            if (del != null && !del.oneShot && !onFinished.Contains(del)) onFinished.Add(del);
        if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
            eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        current = previous;
    }

    /// <summary>Shows the tween at factor (0 start, 1 end), through animationCurve when there is one.</summary>
    public void Sample(float factor, bool isFinished)
    {
        float val = Mathf.Clamp01(factor);
        if (animationCurve != null) val = animationCurve.Evaluate(val);
        OnUpdate(val, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void PlayForward() { Play(true); }
    public void PlayReverse() { Play(false); }

    public void Play(bool forward)
    {
        mDirection = forward ? 1f : -1f;
        enabled = true;
    }

    /// <summary>Back to the start of the direction it plays in, shown there, waiting its delay again.</summary>
    public void ResetToBeginning()
    {
        mStarted = false;
        mFactor = mDirection < 0f ? 1f : 0f;
        Sample(mFactor, false);
    }

    public void ResetToBegin() { ResetToBeginning(); }

    public void AddOnFinished(EventDelegate del) { onFinished.Add(del); }
    public void AddOnFinished(EventDelegate.Callback del) { onFinished.Add(new EventDelegate(del)); }

    public void SetOnFinished(EventDelegate.Callback del)
    {
        onFinished.Clear();
        onFinished.Add(new EventDelegate(del));
    }

    public void RemoveOnFinished(EventDelegate del) { onFinished.Remove(del); }

    /// <summary>Makes the tween start from what it shows now.</summary>
    public virtual void SetStartToCurrentValue() { }

    /// <summary>The tween T of go (added if missing), set to play forward once from the start over duration.</summary>
    public static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T comp = go.GetComponent<T>();
        if (comp == null) comp = go.AddComponent<T>();
        comp.mStarted = false;
        comp.mFactor = 0f;
        comp.mDirection = 1f;
        comp.duration = duration;
        comp.style = Style.Once;
        comp.eventReceiver = null;
        comp.callWhenFinished = null;
        comp.enabled = true;
        return comp;
    }
}
