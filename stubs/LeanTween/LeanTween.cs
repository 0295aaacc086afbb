// Library stand-in (LeanTween): tweens run on the player loop (Player.FrameHook), interpolate with their ease,
// set the target's transform (or call the value callback) and then call onComplete. Tweens of destroyed objects stop silently.
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Here linear is 0, unlike LeanTween's own enum, which starts with notUsed at 0 and linear at 1,
/// so only the names match the library and a number cast to this type picks a different ease.
/// </summary>
public enum LeanTweenType
{
    linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutCubic, easeOutQuart, easeInSine, easeInExpo,
    easeInCirc, easeInOutCirc, easeInBack, easeOutBack
}

public class LTDescr
{
    internal GameObject target;
    internal bool hasTarget, started, fromSet, done;
    internal float time, passed;
    internal Vector3 from, to;
    internal Func<Vector3> get;
    internal Action<Vector3> set;
    internal LeanTweenType ease = LeanTweenType.linear;
    static int lastId;

    public readonly int id = ++lastId;

    public Action onComplete;

    public LTDescr setEase(LeanTweenType easeType) { ease = easeType; return this; }
    public LTDescr setFrom(Vector3 from) { this.from = from; fromSet = true; return this; }
    public LTDescr setOnComplete(Action onComplete) { this.onComplete = onComplete; return this; }

    // Advances one frame; returns true when the tween has finished.
    internal bool Step(float dt)
    {
        if (!started) { started = true; if (!fromSet && get != null) from = get(); }
        passed += dt;
        float ratio = time > 0 ? Mathf.Clamp01(passed / time) : 1f;
        if (set != null)
        {
            float e = LeanTween.Ease(ease, ratio);
            set(from + (to - from) * e);
        }
        return ratio >= 1f;
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();

    static LeanTween() { Player.FrameHook += Update; }

    static void Update()
    {
        foreach (var t in tweens.ToArray())
        {
            if (t.done) continue;
            if (t.hasTarget && t.target == null) { t.done = true; continue; }
            bool finished;
            try { finished = t.Step(Time.deltaTime); }
            catch (Exception e) { Debug.LogException(e); finished = true; t.onComplete = null; }
            if (!finished || t.done) continue;
            t.done = true;
            try { t.onComplete?.Invoke(); }
            catch (Exception e) { Debug.LogException(e); }
        }
        tweens.RemoveAll(t => t.done);
    }

    static LTDescr Add(GameObject target, float time, Vector3 to, Func<Vector3> get, Action<Vector3> set)
    {
        var d = new LTDescr { target = target, hasTarget = (object)target != null, time = time, to = to, get = get, set = set };
        tweens.Add(d);
        return d;
    }

    public static LTDescr delayedCall(float delayTime, Action callback) => delayedCall(null, delayTime, callback);
    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        var d = Add(gameObject, delayTime, Vector3.zero, null, null);
        d.onComplete = callback;
        return d;
    }

    public static LTDescr value(GameObject gameObject, Action<float> callOnUpdate, float from, float to, float time)
    {
        var d = Add(gameObject, time, new Vector3(to, 0, 0), null, v => callOnUpdate(v.x));
        return d.setFrom(new Vector3(from, 0, 0));
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, to, () => t.position, v => t.position = v);
    }

    public static LTDescr move(RectTransform rectTrans, Vector3 to, float time)
    {
        return Add(rectTrans.gameObject, time, to, () => rectTrans.anchoredPosition3D, v => rectTrans.anchoredPosition3D = v);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, to, () => t.localPosition, v => t.localPosition = v);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, new Vector3(to, 0, 0), () => new Vector3(t.localPosition.x, 0, 0),
            v => t.localPosition = new Vector3(v.x, t.localPosition.y, t.localPosition.z));
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, new Vector3(0, to, 0), () => new Vector3(0, t.localPosition.y, 0),
            v => t.localPosition = new Vector3(t.localPosition.x, v.y, t.localPosition.z));
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        var t = gameObject.transform;
        return Add(gameObject, time, to, () => t.localScale, v => t.localScale = v);
    }

    // Stops the tweens of that object (or its one tween of that id) without calling their onComplete.
    public static void cancel(GameObject gameObject)
    {
        foreach (var t in tweens)
            if (t.hasTarget && (object)t.target == gameObject) t.done = true;
    }

    public static void cancel(GameObject gameObject, int uniqueId)
    {
        foreach (var t in tweens)
            if (t.hasTarget && (object)t.target == gameObject && t.id == uniqueId) t.done = true;
    }

    public static void cancelAll()
    {
        foreach (var t in tweens) t.done = true;
    }

    internal static float Ease(LeanTweenType type, float t)
    {
        const float s = 1.70158f;
        switch (type)
        {
            case LeanTweenType.easeInQuad: return t * t;
            case LeanTweenType.easeOutQuad: return -t * (t - 2);
            case LeanTweenType.easeInOutQuad: return t < 0.5f ? 2 * t * t : -1 + (4 - 2 * t) * t;
            case LeanTweenType.easeOutCubic: t -= 1; return t * t * t + 1;
            case LeanTweenType.easeOutQuart: t -= 1; return 1 - t * t * t * t;
            case LeanTweenType.easeInSine: return 1 - Mathf.Cos(t * Mathf.PI / 2);
            case LeanTweenType.easeInExpo: return t <= 0 ? 0 : Mathf.Pow(2, 10 * (t - 1));
            case LeanTweenType.easeInCirc: return 1 - Mathf.Sqrt(1 - t * t);
            case LeanTweenType.easeInOutCirc:
                return t < 0.5f ? (1 - Mathf.Sqrt(1 - 4 * t * t)) / 2 : (Mathf.Sqrt(1 - (2 * t - 2) * (2 * t - 2)) + 1) / 2;
            case LeanTweenType.easeInBack: return t * t * ((s + 1) * t - s);
            case LeanTweenType.easeOutBack: t -= 1; return t * t * ((s + 1) * t + s) + 1;
            default: return t;
        }
    }
}
