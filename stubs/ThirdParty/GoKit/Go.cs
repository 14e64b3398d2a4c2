// Stand-in for GoKit: Go.to tweens a Transform's local position and scale, as its GoTweenConfig lists, linearly (GoKit's default ease)
// over frames, run by a hidden "~Go" object.
using System.Collections.Generic;
using UnityEngine;

public class GoTweenConfig
{
    internal readonly List<FrameTween.Prop> props = new List<FrameTween.Prop>();

    public GoTweenConfig localPosition(Vector3 endValue) { props.Add(FrameTween.localPosition(endValue)); return this; }
    public GoTweenConfig scale(Vector3 endValue) { props.Add(FrameTween.localScale(endValue)); return this; }
}

public class GoTween : FrameTween
{
    internal GoTween(Transform target, float duration, GoTweenConfig config) : base(target, duration, config.props) { }
}

public class Go : TweenRunner
{
    public static GoTween to(Transform target, float duration, GoTweenConfig config)
    {
        var tween = new GoTween(target, duration, config);
        runner<Go>().tweens.Add(tween);
        return tween;
    }
}
