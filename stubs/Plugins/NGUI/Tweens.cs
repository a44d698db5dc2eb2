// Stand-in for the NGUI plugin: tweens really run over their duration on the host's frames, then
// run onFinished and send callWhenFinished to eventReceiver; SpringPanel and TypewriterEffect too.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
    public enum Style { Once, Loop, PingPong }

    public float duration = 1f;
    public float delay;
    public Style style = Style.Once;
    public bool ignoreTimeScale = true;
    public GameObject eventReceiver;
    public string callWhenFinished;
    public List<EventDelegate> onFinished = new List<EventDelegate>();

    float factor;
    float amountPerDelta = 1f;
    float startAt = -1f;


    protected abstract void OnUpdate(float f, bool finished);

    void Update()
    {
        float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
        if (startAt < 0f) startAt = Time.time + delay;
        if (Time.time < startAt) return;
        factor += duration > 0f ? amountPerDelta * delta / duration : amountPerDelta * 1000f;
        if (style == Style.Loop && factor > 1f) factor -= Mathf.Floor(factor);
        else if (style == Style.PingPong && (factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            amountPerDelta = -amountPerDelta;
        }
        if (style == Style.Once && (duration == 0f || factor > 1f || factor < 0f))
        {
            factor = Mathf.Clamp01(factor);
            OnUpdate(factor, true);
            enabled = false;
            EventDelegate.Execute(onFinished);
            if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
                eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
        }
        else OnUpdate(factor, false);
    }

    public void Play(bool forward)
    {
        amountPerDelta = forward ? Mathf.Abs(amountPerDelta) : -Mathf.Abs(amountPerDelta);
        startAt = -1f;
        enabled = true;
    }
    public void PlayForward() { Play(true); }

    /// <summary>Adds or restarts the tween of type T on the object, over this duration.</summary>
    protected static T Begin<T>(GameObject go, float duration) where T : UITweener
    {
        T tween = go.GetComponent<T>();
        if (tween == null) tween = go.AddComponent<T>();
        tween.style = Style.Once;
        tween.amountPerDelta = 1f;
        tween.factor = 0f;
        tween.startAt = -1f;
        tween.delay = 0f;
        tween.duration = duration;
        tween.eventReceiver = null;
        tween.callWhenFinished = null;
        tween.onFinished.Clear();
        tween.enabled = true;
        return tween;
    }
}

public class TweenPosition : UITweener
{
    public Vector3 from, to;
    protected override void OnUpdate(float f, bool finished) { transform.localPosition = Vector3.Lerp(from, to, f); }
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        TweenPosition t = Begin<TweenPosition>(go, duration);
        t.from = go.transform.localPosition;
        t.to = pos;
        return t;
    }
}

public class TweenScale : UITweener
{
    public Vector3 from = Vector3.one, to = Vector3.one;
    protected override void OnUpdate(float f, bool finished) { transform.localScale = Vector3.Lerp(from, to, f); }
    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale t = Begin<TweenScale>(go, duration);
        t.from = go.transform.localScale;
        t.to = scale;
        return t;
    }
}

public class TweenRotation : UITweener
{
    public Quaternion from = Quaternion.identity, to = Quaternion.identity;
    protected override void OnUpdate(float f, bool finished)
    {
        transform.localRotation = finished ? to : new Quaternion(
            Mathf.Lerp(from.x, to.x, f), Mathf.Lerp(from.y, to.y, f), Mathf.Lerp(from.z, to.z, f), Mathf.Lerp(from.w, to.w, f));
    }
    public static TweenRotation Begin(GameObject go, float duration, Quaternion rot)
    {
        TweenRotation t = Begin<TweenRotation>(go, duration);
        t.from = go.transform.localRotation;
        t.to = rot;
        return t;
    }
}

public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;
    protected override void OnUpdate(float f, bool finished)
    {
        float a = Mathf.Lerp(from, to, f);
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.alpha = a;
        UIPanel p = GetComponent<UIPanel>();
        if (p != null) p.alpha = a;
    }
    public static TweenAlpha Begin(GameObject go, float duration, float alpha)
    {
        TweenAlpha t = Begin<TweenAlpha>(go, duration);
        UIWidget w = go.GetComponent<UIWidget>();
        t.from = w != null ? w.alpha : 1f;
        t.to = alpha;
        return t;
    }
}

public class TweenColor : UITweener
{
    public Color from = Color.white, to = Color.white;
    protected override void OnUpdate(float f, bool finished)
    {
        UIWidget w = GetComponent<UIWidget>();
        if (w != null) w.color = Color.Lerp(from, to, f);
    }
    public static TweenColor Begin(GameObject go, float duration, Color color)
    {
        TweenColor t = Begin<TweenColor>(go, duration);
        UIWidget w = go.GetComponent<UIWidget>();
        t.from = w != null ? w.color : Color.white;
        t.to = color;
        return t;
    }
}

/// <summary>Moves a panel to a target position, easing in, then runs onFinished.</summary>
public class SpringPanel : MonoBehaviour
{
    public delegate void OnFinished();
    public Vector3 target;
    public float strength = 10f;
    public OnFinished onFinished;

    void Update()
    {
        Vector3 before = transform.localPosition;
        Vector3 after = Vector3.Lerp(before, target, 1f - Mathf.Pow(0.001f, Time.deltaTime * strength / 10f));
        if (Vector3.Distance(after, target) < 1f)
        {
            transform.localPosition = target;
            enabled = false;
            if (onFinished != null) onFinished();
        }
        else transform.localPosition = after;
    }

    public static SpringPanel Begin(GameObject go, Vector3 pos, float strength)
    {
        SpringPanel sp = go.GetComponent<SpringPanel>();
        if (sp == null) sp = go.AddComponent<SpringPanel>();
        sp.target = pos;
        sp.strength = strength;
        sp.onFinished = null;
        sp.enabled = true;
        return sp;
    }
}

/// <summary>Reveals its label's text a character at a time, then runs onFinished.</summary>
public class TypewriterEffect : MonoBehaviour
{
    public int charsPerSecond = 20;
    public List<EventDelegate> onFinished = new List<EventDelegate>();
    string full;
    float shown;

    void Update()
    {
        UILabel label = GetComponent<UILabel>();
        if (label == null) return;
        if (full == null) { full = label.text; shown = 0f; }
        shown += Time.deltaTime * charsPerSecond;
        int n = Mathf.Min(full.Length, (int)shown);
        label.text = full.Substring(0, n);
        if (n >= full.Length)
        {
            enabled = false;
            EventDelegate.Execute(onFinished);
        }
    }
}
