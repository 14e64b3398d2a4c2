// Stand-in core shared by the LeanTween and GoKit stand-ins (in neither SDK): TweenRunner, a MonoBehaviour on a hidden GameObject whose
// Update advances its tweens by Time.deltaTime, and FrameTween, a tween of Transform properties from their values at its first frame.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public abstract class TweenRunner : MonoBehaviour
{
    static readonly Dictionary<Type, TweenRunner> s_runners = new Dictionary<Type, TweenRunner>();
    internal readonly List<FrameTween> tweens = new List<FrameTween>();

    //! The runner of type T, created on its hidden object when there is none (or the scene was reset).
    internal static T runner<T>() where T : TweenRunner
    {
        if (!s_runners.TryGetValue(typeof(T), out TweenRunner r) || r == null)
            s_runners[typeof(T)] = r = new GameObject("~" + typeof(T).Name) { hideFlags = HideFlags.HideAndDontSave }.AddComponent<T>();
        return (T)r;
    }

    void Update()
    {
        foreach (FrameTween t in tweens.ToList())
            if (t.target == null || t.advance(Time.deltaTime)) tweens.Remove(t);
    }
}

public abstract class FrameTween
{
    internal sealed class Prop
    {
        internal readonly Func<Transform, Vector3> get;
        internal readonly Action<Transform, Vector3> set;
        internal readonly Vector3 to;
        internal Prop(Func<Transform, Vector3> get, Action<Transform, Vector3> set, Vector3 to) { this.get = get; this.set = set; this.to = to; }
    }

    internal static Prop position(Vector3 to) { return new Prop(t => t.position, (t, v) => t.position = v, to); }
    internal static Prop localPosition(Vector3 to) { return new Prop(t => t.localPosition, (t, v) => t.localPosition = v, to); }
    internal static Prop localScale(Vector3 to) { return new Prop(t => t.localScale, (t, v) => t.localScale = v, to); }

    internal readonly Transform target;
    readonly float m_duration;
    readonly Prop[] m_props;
    Vector3[] m_from;
    float m_elapsed;
    internal Func<float, float> ease = t => t;

    internal FrameTween(Transform target, float duration, IEnumerable<Prop> props)
    {
        this.target = target;
        m_duration = duration;
        m_props = props.ToArray();
    }

    //! One frame: true once the end is reached.
    internal bool advance(float dt)
    {
        if (m_from == null) m_from = m_props.Select(p => p.get(target)).ToArray();
        m_elapsed += dt;
        float ratio = m_duration > 0f ? Mathf.Clamp01(m_elapsed / m_duration) : 1f, e = ease(ratio);
        for (int i = 0; i < m_props.Length; i++) m_props[i].set(target, m_from[i] + (m_props[i].to - m_from[i]) * e);
        return ratio >= 1f;
    }
}
