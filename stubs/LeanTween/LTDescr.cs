// Stand-in for LeanTween's LTDescr: one running tween, its timing, ease and completion callbacks.
using System;
using UnityEngine;

public class LTDescr
{
    public float delay;
    public LeanTweenType tweenType = LeanTweenType.linear;
    public Action onComplete;
    public Action<object> onCompleteObject;
    public object onCompleteParam;

    internal float Time;
    internal float Passed;
    internal bool Started;
    internal bool Running;
    internal bool HasTarget;
    internal GameObject Target;
    internal Action Begin;
    internal Action<float> Apply;

    internal LTDescr(int id)
    {
        uniqueId = id;
    }

    /// <summary>
    /// In this stub the id is a plain count from one. LeanTween packs the pool slot and a reuse
    /// counter into it.
    /// </summary>
    public int uniqueId { get; }

    public LTDescr setEase(LeanTweenType easeType)
    {
        tweenType = easeType;
        return this;
    }

    public LTDescr setDelay(float delay)
    {
        this.delay = delay;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    public LTDescr setOnComplete(Action<object> onComplete, object onCompleteParam)
    {
        onCompleteObject = onComplete;
        this.onCompleteParam = onCompleteParam;
        return this;
    }

    public LTDescr cancel()
    {
        LeanTween.Remove(this);
        return this;
    }
}
