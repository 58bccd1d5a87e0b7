// Small working replacement of NGUI's TweenScale and of iTween.ScaleTo: the object's local scale
// reaches its target over the given time, one step each frame.
using System;
using System.Collections;
using UnityEngine;

public class TweenScale : MonoBehaviour
{
    public Vector3 from;
    public Vector3 to;
    public float duration;
    protected float m_elapsed;

    public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
    {
        TweenScale tween = go.GetComponent<TweenScale>() ?? go.AddComponent<TweenScale>();
        tween.from = go.transform.localScale;
        tween.to = scale;
        tween.duration = duration;
        tween.m_elapsed = 0f;
        tween.enabled = true;
        return tween;
    }

    protected virtual float Ease(float t) => t;

    void Update()
    {
        m_elapsed += Time.deltaTime;
        float t = duration > 0f ? Mathf.Clamp01(m_elapsed / duration) : 1f;
        transform.localScale = from + (to - from) * Ease(t);
        if (t >= 1f)
        {
            Finish();
        }
    }

    protected virtual void Finish()
    {
        enabled = false;
    }
}

public class iTween : TweenScale
{
    public enum EaseType { linear, easeInBounce }

    public EaseType easeType;

    public static Hashtable Hash(params object[] args)
    {
        Hashtable table = new Hashtable();
        for (int i = 0; i + 1 < args.Length; i += 2)
        {
            table[args[i]] = args[i + 1];
        }
        return table;
    }

    /// <summary>Scales to "scale" over "time" seconds with "easetype" (local scale; the stand-in has no other).</summary>
    public static void ScaleTo(GameObject target, Hashtable args)
    {
        // Only "scale", "time" and "easetype" are read, unlike iTween, which also takes keys such
        // as "delay" and "oncomplete". A missing "time" converts to 0, so the scale jumps on the
        // next frame, where iTween's default is one second. A missing "easetype" gives linear,
        // where iTween's default is easeOutExpo.
        iTween tween = target.AddComponent<iTween>();
        tween.from = target.transform.localScale;
        tween.to = (Vector3)args["scale"];
        tween.duration = Convert.ToSingle(args["time"]);
        tween.easeType = args["easetype"] is EaseType ease ? ease : EaseType.linear;
    }

    // An iTween removes itself once its target is reached.
    protected override void Finish()
    {
        Destroy(this);
    }

    protected override float Ease(float t)
    {
        return easeType == EaseType.easeInBounce ? 1f - BounceOut(1f - t) : t;
    }

    private static float BounceOut(float t)
    {
        if (t < 1f / 2.75f)
        {
            return 7.5625f * t * t;
        }
        if (t < 2f / 2.75f)
        {
            t -= 1.5f / 2.75f;
            return 7.5625f * t * t + 0.75f;
        }
        if (t < 2.5f / 2.75f)
        {
            t -= 2.25f / 2.75f;
            return 7.5625f * t * t + 0.9375f;
        }
        t -= 2.625f / 2.75f;
        return 7.5625f * t * t + 0.984375f;
    }
}
