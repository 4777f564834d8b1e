/*
 * Stand-in for the LeanTween tweening library: the tweens, eases, loops and callbacks the game
 * calls. Tweens are kept in a list that Engine.Step advances once a frame through
 * LeanTween.update() by Time.deltaTime; a tween reads its start value on its first update unless
 * setFrom gave one, and is dropped silently when its GameObject is destroyed.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// LTDescr holds one tween: its target, its values and its loop state. The static makers in
/// LeanTween build each one through Add, which gives it a rising id and appends it to the shared
/// list, and every setter returns the same LTDescr so that calls chain. Each update calls Advance,
/// which eases the leg's ratio and writes the value through Apply. Single-value tweens carry their
/// value in the x of from and to. When a tween finishes, it is removed before its onComplete runs,
/// so that callback can start a new tween on the same object without cancelling it. Removal clears
/// toggle, so a copy of the list taken earlier in the same pass skips the removed tween.
/// </summary>
public enum LeanTweenType
{
    linear, easeInBack, easeOutBack, easeInOutBack, once, clamp, pingPong
}

public enum TweenAction
{
    MOVE, MOVE_LOCAL, MOVE_LOCAL_X, MOVE_LOCAL_Y, MOVE_SPLINE, SCALE, SCALE_X, SCALE_Y, SCALE_Z,
    ROTATE_AROUND, ROTATE_AROUND_LOCAL, ALPHA, CALLBACK, TK2D_UPDATE
}

public class LTDescr
{
    public TweenAction type;
    public Transform trans;
    public Action<float> onUpdateFloat;
    public Vector3 from;
    public Vector3 to;
    public float time;

    internal Action<float, object> onUpdateFloatObject;
    internal object onUpdateParam;
    internal Action onComplete;
    internal LeanTweenType easeType = LeanTweenType.linear;
    internal LeanTweenType loopType = LeanTweenType.once;
    internal int loopCount;
    internal bool toggle = true;
    internal Vector3[] path;
    internal Vector3 axis;
    bool hasInitialized;
    float passed;
    float direction = 1f;
    Quaternion origRotation;
    readonly int _id;

    internal LTDescr(int id)
    {
        _id = id;
    }

    public int id
    {
        get { return _id; }
    }

    public LTDescr setEase(LeanTweenType easeType)
    {
        this.easeType = easeType;
        return this;
    }

    public LTDescr setOnComplete(Action onComplete)
    {
        this.onComplete = onComplete;
        return this;
    }

    // Endless; LeanTween counts each way as one loop, so n round trips are 2n legs.
    public LTDescr setLoopPingPong()
    {
        return setLoopPingPong(-1);
    }

    public LTDescr setLoopPingPong(int loops)
    {
        loopType = LeanTweenType.pingPong;
        loopCount = loops == -1 ? -1 : loops * 2;
        return this;
    }

    // n plays from the start each time; -1 repeats forever.
    public LTDescr setRepeat(int repeat)
    {
        loopCount = repeat;
        if ((repeat > 1 || repeat < 0) && loopType == LeanTweenType.once)
            loopType = LeanTweenType.clamp;
        return this;
    }

    public LTDescr setFrom(Vector3 from)
    {
        if (trans != null)
            Initialize();
        this.from = from;
        hasInitialized = true;
        return this;
    }

    public LTDescr setOnUpdate(Action<float, object> onUpdate, object onUpdateParam = null)
    {
        onUpdateFloatObject = onUpdate;
        this.onUpdateParam = onUpdateParam;
        return this;
    }

    // Reads the start value from the object; single-value tweens keep it in from.x.
    void Initialize()
    {
        hasInitialized = true;
        switch (type)
        {
            case TweenAction.MOVE: from = trans.position; break;
            case TweenAction.MOVE_LOCAL: from = trans.localPosition; break;
            case TweenAction.MOVE_LOCAL_X: from.x = trans.localPosition.x; break;
            case TweenAction.MOVE_LOCAL_Y: from.x = trans.localPosition.y; break;
            case TweenAction.SCALE: from = trans.localScale; break;
            case TweenAction.SCALE_X: from.x = trans.localScale.x; break;
            case TweenAction.SCALE_Y: from.x = trans.localScale.y; break;
            case TweenAction.SCALE_Z: from.x = trans.localScale.z; break;
            case TweenAction.ROTATE_AROUND: origRotation = trans.rotation; break;
            case TweenAction.ROTATE_AROUND_LOCAL: origRotation = trans.localRotation; break;
            case TweenAction.ALPHA: from.x = GetAlpha(trans.gameObject); break;
        }
    }

    // Advances by dt; true when the tween has played its last leg.
    internal bool Advance(float dt)
    {
        if (!hasInitialized)
            Initialize();
        passed += dt;
        bool legDone = passed >= time;
        float ratio = legDone ? 1f : passed / time;
        if (direction < 0f)
            ratio = 1f - ratio;
        Apply(Ease(easeType, ratio));
        if (!legDone)
            return false;
        if (loopType == LeanTweenType.once || loopCount == 1)
            return true;
        if (loopType == LeanTweenType.pingPong)
            direction = -direction;
        passed = time > 0f ? passed - time : 0f;
        if (loopCount > 0)
            loopCount--;
        return false;
    }

    void Apply(float t)
    {
        Vector3 v = from + (to - from) * t;
        float val = v.x;
        Vector3 p;
        switch (type)
        {
            case TweenAction.MOVE: trans.position = v; break;
            case TweenAction.MOVE_LOCAL: trans.localPosition = v; break;
            case TweenAction.MOVE_LOCAL_X:
                p = trans.localPosition;
                trans.localPosition = new Vector3(val, p.y, p.z);
                break;
            case TweenAction.MOVE_LOCAL_Y:
                p = trans.localPosition;
                trans.localPosition = new Vector3(p.x, val, p.z);
                break;
            case TweenAction.MOVE_SPLINE: trans.position = SplinePoint(path, t); break;
            case TweenAction.SCALE: trans.localScale = v; break;
            case TweenAction.SCALE_X:
                p = trans.localScale;
                trans.localScale = new Vector3(val, p.y, p.z);
                break;
            case TweenAction.SCALE_Y:
                p = trans.localScale;
                trans.localScale = new Vector3(p.x, val, p.z);
                break;
            case TweenAction.SCALE_Z:
                p = trans.localScale;
                trans.localScale = new Vector3(p.x, p.y, val);
                break;
            case TweenAction.ROTATE_AROUND: trans.rotation = Quaternion.AngleAxis(val, axis) * origRotation; break;
            case TweenAction.ROTATE_AROUND_LOCAL: trans.localRotation = origRotation * Quaternion.AngleAxis(val, axis); break;
            case TweenAction.ALPHA: SetAlpha(trans.gameObject, val); break;
        }
        // TK2D_UPDATE (set by the project's setSprite extension) only reaches the object here.
        if (onUpdateFloat != null)
            onUpdateFloat(val);
        if (onUpdateFloatObject != null)
            onUpdateFloatObject(val, onUpdateParam);
    }

    static float Ease(LeanTweenType ease, float t)
    {
        const float s = 1.70158f;
        switch (ease)
        {
            case LeanTweenType.easeInBack:
                return t * t * ((s + 1f) * t - s);
            case LeanTweenType.easeOutBack:
                t -= 1f;
                return t * t * ((s + 1f) * t + s) + 1f;
            case LeanTweenType.easeInOutBack:
                float s2 = s * 1.525f;
                t *= 2f;
                if (t < 1f)
                    return 0.5f * (t * t * ((s2 + 1f) * t - s2));
                t -= 2f;
                return 0.5f * (t * t * ((s2 + 1f) * t + s2) + 2f);
            default:
                return t;
        }
    }

    // Catmull-Rom through path[1] .. path[n-2]; the first and last points only shape the ends.
    static Vector3 SplinePoint(Vector3[] pts, float t)
    {
        int segments = pts.Length - 3;
        int i = Mathf.Clamp((int)(t * segments), 0, segments - 1);
        float u = t * segments - i;
        Vector3 p0 = pts[i], p1 = pts[i + 1], p2 = pts[i + 2], p3 = pts[i + 3];
        return 0.5f * (2f * p1 + (p2 - p0) * u + (2f * p0 - 5f * p1 + 4f * p2 - p3) * (u * u)
            + (3f * p1 - p0 - 3f * p2 + p3) * (u * u * u));
    }

    static float GetAlpha(GameObject go)
    {
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
            return sr.color.a;
        TextMesh tm = go.GetComponent<TextMesh>();
        if (tm != null)
            return tm.color.a;
        return 1f;
    }

    static void SetAlpha(GameObject go, float a)
    {
        SpriteRenderer sr = go.GetComponent<SpriteRenderer>();
        if (sr != null)
        {
            Color c = sr.color;
            c.a = a;
            sr.color = c;
        }
        TextMesh tm = go.GetComponent<TextMesh>();
        if (tm != null)
        {
            Color c = tm.color;
            c.a = a;
            tm.color = c;
        }
    }
}

public static class LeanTween
{
    static readonly List<LTDescr> tweens = new List<LTDescr>();
    static int lastId;

    // Called by Engine.Step once a frame. Runs over a copy, so callbacks may start or cancel tweens;
    // tweens started during this pass begin on the next frame.
    public static void update()
    {
        float dt = Time.deltaTime;
        LTDescr[] running = tweens.ToArray();
        for (int i = 0; i < running.Length; i++)
        {
            LTDescr tween = running[i];
            if (!tween.toggle)
                continue;
            // A tween made for a GameObject that has since been destroyed goes without a word.
            if ((object)tween.trans != null && tween.trans == null)
            {
                Remove(tween);
                continue;
            }
            if (tween.Advance(dt))
            {
                Remove(tween);
                if (tween.onComplete != null)
                    tween.onComplete();
            }
        }
    }

    // Drops every tween (scene load, Engine.Reset).
    public static void reset()
    {
        foreach (LTDescr tween in tweens)
            tween.toggle = false;
        tweens.Clear();
    }

    public static bool isTweening(GameObject gameObject)
    {
        Transform trans = gameObject.transform;
        foreach (LTDescr tween in tweens)
            if (ReferenceEquals(tween.trans, trans))
                return true;
        return false;
    }

    static void Remove(LTDescr tween)
    {
        tween.toggle = false;
        tweens.Remove(tween);
    }

    static LTDescr Add(Transform trans, TweenAction type, Vector3 to, float time)
    {
        LTDescr tween = new LTDescr(++lastId);
        tween.trans = trans;
        tween.type = type;
        tween.to = to;
        tween.time = time;
        tweens.Add(tween);
        return tween;
    }

    public static LTDescr delayedCall(float delayTime, Action callback)
    {
        return Add(null, TweenAction.CALLBACK, Vector3.zero, delayTime).setOnComplete(callback);
    }

    public static LTDescr delayedCall(GameObject gameObject, float delayTime, Action callback)
    {
        return Add(gameObject.transform, TweenAction.CALLBACK, Vector3.zero, delayTime).setOnComplete(callback);
    }

    public static LTDescr move(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject.transform, TweenAction.MOVE, to, time);
    }

    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject.transform, TweenAction.MOVE_LOCAL, to, time);
    }

    public static LTDescr moveLocalX(GameObject gameObject, float to, float time)
    {
        return Add(gameObject.transform, TweenAction.MOVE_LOCAL_X, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr moveLocalY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject.transform, TweenAction.MOVE_LOCAL_Y, new Vector3(to, 0f, 0f), time);
    }

    // World-space path; see LTDescr.SplinePoint for how the points are used.
    public static LTDescr moveSpline(GameObject gameObject, Vector3[] to, float time)
    {
        LTDescr tween = Add(gameObject.transform, TweenAction.MOVE_SPLINE, to[to.Length - 2], time);
        tween.path = to;
        return tween;
    }

    public static LTDescr scale(GameObject gameObject, Vector3 to, float time)
    {
        return Add(gameObject.transform, TweenAction.SCALE, to, time);
    }

    public static LTDescr scaleY(GameObject gameObject, float to, float time)
    {
        return Add(gameObject.transform, TweenAction.SCALE_Y, new Vector3(to, 0f, 0f), time);
    }

    public static LTDescr alpha(GameObject gameObject, float to, float time)
    {
        return Add(gameObject.transform, TweenAction.ALPHA, new Vector3(to, 0f, 0f), time);
    }

    // Turns the object by add degrees about the world axis through its own position.
    public static LTDescr rotateAround(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr tween = Add(gameObject.transform, TweenAction.ROTATE_AROUND, new Vector3(add, 0f, 0f), time);
        tween.axis = axis;
        return tween;
    }

    // As rotateAround, about an axis in the object's own space.
    public static LTDescr rotateAroundLocal(GameObject gameObject, Vector3 axis, float add, float time)
    {
        LTDescr tween = Add(gameObject.transform, TweenAction.ROTATE_AROUND_LOCAL, new Vector3(add, 0f, 0f), time);
        tween.axis = axis;
        return tween;
    }

    public static void cancel(GameObject gameObject)
    {
        cancel(gameObject, false);
    }

    public static void cancel(GameObject gameObject, bool callOnComplete)
    {
        Transform trans = gameObject.transform;
        foreach (LTDescr tween in tweens.ToArray())
        {
            if (tween.toggle && ReferenceEquals(tween.trans, trans))
            {
                Remove(tween);
                if (callOnComplete && tween.onComplete != null)
                    tween.onComplete();
            }
        }
    }

    // Cancels the tween with that id when it belongs to the object or to none (a plain delayedCall).
    public static void cancel(GameObject gameObject, int uniqueId)
    {
        foreach (LTDescr tween in tweens)
        {
            if (tween.id == uniqueId && ((object)tween.trans == null || ReferenceEquals(tween.trans, gameObject.transform)))
            {
                Remove(tween);
                return;
            }
        }
    }
}
