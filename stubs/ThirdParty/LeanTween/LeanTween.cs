// Stand-in for LeanTween: move / moveLocal tween a GameObject's position over frames (linear unless setEase says otherwise), run by a hidden
// "~LeanTween" object; cancel stops the object's tweens.
using UnityEngine;

public enum LeanTweenType { linear, easeOutQuad, easeInOutQuad }

public class LTDescr : FrameTween
{
    internal LTDescr(GameObject go, float time, Prop prop) : base(go.transform, time, new[] { prop }) { }

    public LTDescr setEase(LeanTweenType easeType)
    {
        if (easeType == LeanTweenType.easeOutQuad) ease = t => t * (2f - t);
        else if (easeType == LeanTweenType.easeInOutQuad) ease = t => t < 0.5f ? 2f * t * t : -1f + (4f - 2f * t) * t;
        else ease = t => t;
        return this;
    }
}

public class LeanTween : TweenRunner
{
    public static LTDescr move(GameObject gameObject, Vector3 to, float time) { return add(new LTDescr(gameObject, time, FrameTween.position(to))); }
    public static LTDescr moveLocal(GameObject gameObject, Vector3 to, float time) { return add(new LTDescr(gameObject, time, FrameTween.localPosition(to))); }

    public static void cancel(GameObject gameObject) { runner<LeanTween>().tweens.RemoveAll(t => t.target == gameObject.transform); }

    static LTDescr add(LTDescr tween)
    {
        runner<LeanTween>().tweens.Add(tween);
        return tween;
    }
}
