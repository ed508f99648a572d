// Stand-in for NGUI's tweens (UITweener, TweenAlpha, TweenPosition, TweenScale, UIPlayTween); NGUI is not available here.
using System.Collections.Generic;
using AnimationOrTween;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Method { Linear, EaseIn, EaseOut, EaseInOut }
    public enum Style { Once, Loop, PingPong }

    public Method method = Method.Linear;
    public Style style = Style.Once;
    public float delay;
    public float duration = 1f;
    public bool ignoreTimeScale = true;
    public int tweenGroup;
    public GameObject eventReceiver;   // gets callWhenFinished when a Once tween ends
    public string callWhenFinished;

    float fFactor;
    float fDelayLeft;
    int iDir = 1;
    bool isStarted;

    void Update()
    {
        float dt = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (!isStarted) { isStarted = true; fDelayLeft = delay; }
        if (fDelayLeft > 0f)
        {
            fDelayLeft -= dt;
            if (fDelayLeft > 0f) return;
            dt = -fDelayLeft;
        }
        fFactor += (duration > 0f ? dt / duration : 1f) * iDir;
        if (style == Style.Loop && fFactor > 1f) fFactor -= Mathf.Floor(fFactor);
        else if (style == Style.PingPong && (fFactor > 1f || fFactor < 0f))
        {
            fFactor = fFactor > 1f ? 2f - fFactor : -fFactor;
            iDir = -iDir;
        }
        if (style == Style.Once && (iDir > 0 ? fFactor >= 1f : fFactor <= 0f))
        {
            fFactor = Mathf.Clamp01(fFactor);
            Sample(fFactor, true);
            enabled = false;
            // The message carries no argument here, while NGUI sends the tweener itself along with
            // it, and there is no onFinished delegate list to call.
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, SendMessageOptions.DontRequireReceiver);
        }
        else Sample(fFactor, false);
    }

    void OnDisable() { isStarted = false; }

    public void Sample(float factor, bool isFinished)
    {
        float f = Mathf.Clamp01(factor);
        // Quadratic curves stand in for NGUI's sine-based easing, so values between the ends
        // differ while 0 and 1 still map to themselves; EaseIn at 0.5 gives 0.25 here.
        if (method == Method.EaseIn) f = f * f;
        else if (method == Method.EaseOut) f = 1f - (1f - f) * (1f - f);
        else if (method == Method.EaseInOut) f = f < 0.5f ? 2f * f * f : 1f - 2f * (1f - f) * (1f - f);
        OnUpdate(f, isFinished);
    }

    protected abstract void OnUpdate(float factor, bool isFinished);

    public void Play(bool forward)
    {
        iDir = forward ? 1 : -1;
        enabled = true;
    }

    public void ResetToBeginning()
    {
        fFactor = iDir > 0 ? 0f : 1f;
        isStarted = false;
        Sample(fFactor, false);
    }

    // Adds (or reuses) the tween on go and starts it from the beginning.
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        // Unlike NGUI's Begin, this keeps an eventReceiver and callWhenFinished left from earlier
        // use instead of clearing them, so a reused tween still sends its finish message.
        T tw = go.GetComponent<T>();
        if (tw == null) tw = go.AddComponent<T>();
        tw.style = Style.Once;
        tw.duration = duration;
        tw.iDir = 1;
        tw.fFactor = 0f;
        tw.isStarted = false;
        tw.enabled = true;
        return tw;
    }
}

// Fades the widget (or panel) on its object, else the first one below it.
public class TweenAlpha : UITweener
{
    public float from = 1f;
    public float to = 1f;

    public float value
    {
        get
        {
            UIWidget w = FindWidget();
            if (w != null) return w.alpha;
            UIPanel p = FindPanel();
            return p != null ? p.alpha : 1f;
        }
        set
        {
            UIWidget w = FindWidget();
            if (w != null) { w.alpha = value; return; }
            UIPanel p = FindPanel();
            if (p != null) p.alpha = value;
        }
    }

    UIWidget FindWidget() { UIWidget w = GetComponent<UIWidget>(); return w != null || GetComponent<UIPanel>() != null ? w : GetComponentInChildren<UIWidget>(); }
    UIPanel FindPanel() { UIPanel p = GetComponent<UIPanel>(); return p != null ? p : GetComponentInChildren<UIPanel>(); }

    protected override void OnUpdate(float factor, bool isFinished) { value = from + (to - from) * factor; }

    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha tw = Begin<TweenAlpha>(go, duration);
        tw.from = tw.value;
        tw.to = alpha;
        if (duration <= 0f) { tw.Sample(1f, true); tw.enabled = false; }
        return tw;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from;
    public Vector3 to;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localPosition = from + (to - from) * factor; }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one;
    public Vector3 to = Vector3.one;

    protected override void OnUpdate(float factor, bool isFinished) { transform.localScale = from + (to - from) * factor; }
}

// Plays the tweens of its group on tweenTarget (itself if none): on Play or on a click.
public class UIPlayTween : MonoBehaviour
{
    public GameObject tweenTarget;
    public int tweenGroup;
    public Trigger trigger = Trigger.OnClick;
    public bool resetOnPlay;
    public bool includeChildren;
    public EnableCondition ifDisabledOnPlay = EnableCondition.DoNothing;

    void OnClick()
    {
        if (trigger == Trigger.OnClick) Play(true);
    }

    public void Play(bool forward)
    {
        GameObject go = tweenTarget != null ? tweenTarget : gameObject;
        if (!go.activeInHierarchy)
        {
            if (ifDisabledOnPlay != EnableCondition.EnableThenPlay) return;
            go.SetActive(true);
        }
        UITweener[] arrTween = includeChildren ? go.GetComponentsInChildren<UITweener>(true) : go.GetComponents<UITweener>();
        foreach (UITweener tw in arrTween)
        {
            if (tw.tweenGroup != tweenGroup) continue;
            tw.Play(forward);
            if (resetOnPlay) tw.ResetToBeginning();
        }
    }
}
