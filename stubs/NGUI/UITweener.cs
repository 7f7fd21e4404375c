// Stand-in for NGUI 3.x UITweener: the base of TweenPosition, TweenAlpha and TweenScale.
// Plays once from 0 to 1 over its duration on real (unscaled) time, as NGUI tweens ignore
// Time.timeScale; at the end it applies the end value, disables itself and runs onFinished.
// Enabling a tween again (enabled = true) plays it again from its start.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    private float mDuration = 1f;
    private float mFactor = 0f;
    private bool mPlaying = false;
    private float mLastTime = 0f;

    // Starts playing from the beginning, as the Begin methods do.
    internal void Play(float duration)
    {
        mDuration = duration;
        mFactor = 0f;
        mPlaying = true;
        mLastTime = Time.realtimeSinceStartup;
        enabled = true;
    }

    // Sets the end value at once and stops, as Begin does with a duration of 0.
    internal void Finish()
    {
        Sample(1f);
        mFactor = 1f;
        mPlaying = false;
        enabled = false;
    }

    protected void Update()
    {
        if (!enabled) return;
        float now = Time.realtimeSinceStartup;
        if (!mPlaying)
        {
            mPlaying = true;
            mFactor = 0f;
            mLastTime = now;
        }
        float delta = now - mLastTime;
        mLastTime = now;
        if (delta < 0f) delta = 0f;
        mFactor += mDuration > 0f ? delta / mDuration : 1f;
        if (mFactor >= 1f)
        {
            Finish();
            EventDelegate.Execute(onFinished);
        }
        else
        {
            Sample(mFactor);
        }
    }

    // Applies the value at this point (0 = from, 1 = to).
    protected abstract void Sample(float factor);
}
