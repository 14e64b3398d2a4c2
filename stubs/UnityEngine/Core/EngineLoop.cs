// Unity engine stand-in: the player loop. Not part of Unity's API: the start (the player) and the tests call step()
// to run one frame: time advances by a fixed delta, then Start, FixedUpdate (every 0.02 s of game time), Invoke, Update, coroutines, LateUpdate, destroys.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public static class EngineLoop
    {
        internal sealed class PendingInvoke
        {
            internal readonly string method;
            internal float at;
            internal readonly float repeat;
            internal PendingInvoke(string method, float at, float repeat) { this.method = method; this.at = at; this.repeat = repeat; }
        }

        public const float FRAME_DELTA = 1f / 30f;
        internal static readonly List<GameObject> gameObjects = new List<GameObject>();
        internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
        static float s_fixedTime;
        static readonly List<(Object obj, float at)> s_toDestroy = new List<(Object, float)>();

        //! Runs one frame.
        public static void step()
        {
            // Time always advances by a fixed 1/30 s, unlike Unity, where each frame's delta is
            // the real time the frame took. With 0.02 s fixed steps this gives one or two
            // FixedUpdate calls per frame: the first step reaches 0.033 and runs one, the second
            // reaches 0.067 and runs the steps at 0.04 and 0.06.
            Time.advance(FRAME_DELTA);
            List<MonoBehaviour> scripts = behaviours.OfType<MonoBehaviour>().ToList();
            foreach (MonoBehaviour b in scripts)
                if (!b.m_started && b.isActiveAndEnabled && !b.m_destroyed) { b.m_started = true; b.callMessage("Start"); }
            for (; s_fixedTime + Time.fixedDeltaTime <= Time.time; s_fixedTime += Time.fixedDeltaTime)
                foreach (MonoBehaviour b in scripts) if (b.m_started && b.isActiveAndEnabled && !b.m_destroyed) b.callMessage("FixedUpdate");
            foreach (MonoBehaviour b in scripts)
                foreach (PendingInvoke i in b.invokes.ToList())
                {
                    if (b.m_destroyed || i.at > Time.time || !b.invokes.Contains(i)) continue;
                    if (i.repeat >= 0f) i.at += System.Math.Max(i.repeat, FRAME_DELTA); else b.invokes.Remove(i);
                    if (!b.callMessage(i.method)) Debug.LogError("Invoke: no method " + i.method + " on " + b.GetType().Name);
                }
            foreach (MonoBehaviour b in scripts) if (b.m_started && b.isActiveAndEnabled && !b.m_destroyed) b.callMessage("Update");
            runCoroutines();
            foreach (MonoBehaviour b in scripts) if (b.m_started && b.isActiveAndEnabled && !b.m_destroyed) b.callMessage("LateUpdate");
            foreach (var d in s_toDestroy.Where(d => d.at <= Time.time).ToList()) { s_toDestroy.Remove(d); destroyNow(d.obj); }
            Input.endFrame();
        }

        //! Runs frames for the given game time.
        public static void run(float seconds)
        {
            float end = Time.time + seconds;
            while (Time.time + FRAME_DELTA / 2 < end) step();
        }

        static void runCoroutines()
        {
            foreach (MonoBehaviour b in behaviours.OfType<MonoBehaviour>().Where(b => b.coroutines.Count > 0).ToList())
                foreach (Coroutine c in b.coroutines.ToList())
                    if (c.ready && !b.m_destroyed) c.step();
        }

        internal static void destroyLater(Object obj, float delay) { s_toDestroy.Add((obj, Time.time + delay)); }

        internal static void destroyNow(Object obj)
        {
            if (obj.m_destroyed) return;
            if (obj is GameObject go)
            {
                bool wasActive = go.activeInHierarchy;
                foreach (GameObject g in go.hierarchy().Reverse().ToList())
                {
                    foreach (Component c in g.components.ToList()) destroyComponent(c, wasActive);
                    g.m_destroyed = true;
                    gameObjects.Remove(g);
                }
                go.transform.detach();
            }
            else if (obj is Component c)
            {
                if (c is Transform) { destroyNow(c.gameObject); return; }
                destroyComponent(c, c.gameObject.activeInHierarchy);
                c.gameObject.components.Remove(c);
            }
            else obj.m_destroyed = true;
        }

        static void destroyComponent(Component c, bool active)
        {
            if (c is Behaviour b && b.m_awoken)
            {
                if (active && b.enabled) b.callMessage("OnDisable");
                b.callMessage("OnDestroy");
                (b as MonoBehaviour)?.stopEverything(true);
                behaviours.Remove(b);
            }
            c.m_destroyed = true;
        }

        //! Destroys every object and resets time and input: a new scene for the next test or start, which reads PlayerPrefs again.
        public static void reset()
        {
            PlayerPrefs.reload();
            foreach (GameObject go in gameObjects.Where(g => g.transform.parent == null).ToList()) destroyNow(go);
            gameObjects.Clear(); behaviours.Clear(); s_toDestroy.Clear(); s_fixedTime = 0f;
            Time.reset();
            Input.endFrame();
        }
    }
}
