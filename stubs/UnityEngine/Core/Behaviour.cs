// Unity engine stand-in: Behaviour, a component that can be enabled; it receives the lifecycle messages.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        internal bool m_enabled = true;
        internal bool m_awoken;
        internal bool m_started;

        public bool enabled
        {
            get { return m_enabled; }
            set
            {
                if (value == m_enabled) return;
                m_enabled = value;
                if (m_gameObject == null || !m_gameObject.activeInHierarchy || !m_awoken) return;
                callMessage(value ? "OnEnable" : "OnDisable");
            }
        }
        public bool isActiveAndEnabled { get { return m_enabled && m_gameObject != null && m_gameObject.activeInHierarchy; } }

        //! Awake the first time the object is active, then OnEnable when enabled.
        internal void wake()
        {
            if (m_destroyed) return;
            if (!m_awoken)
            {
                m_awoken = true;
                EngineLoop.behaviours.Add(this);
                callMessage("Awake");
            }
            if (m_enabled && !m_destroyed && m_gameObject.activeInHierarchy) callMessage("OnEnable");
        }

        static readonly Dictionary<(Type, string), MethodInfo> s_methods = new Dictionary<(Type, string), MethodInfo>();

        internal static MethodInfo findMethod(Type type, string name)
        {
            if (s_methods.TryGetValue((type, name), out MethodInfo m)) return m;
            for (Type t = type; m == null && t != null && t != typeof(Behaviour); t = t.BaseType)
                foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.ContainsGenericParameters) { m = mi; break; }
            return s_methods[(type, name)] = m;
        }

        //! Runs a message method by name (any visibility, none or one parameter); a method returning IEnumerator starts as a coroutine.
        internal bool callMessage(string name, object arg = null)
        {
            MethodInfo m = findMethod(GetType(), name);
            if (m == null) return false;
            object[] args = m.GetParameters().Length == 0 ? null : new[] { arg };
            object result;
            try { result = m.Invoke(this, args); }
            catch (TargetInvocationException e) { Debug.LogException(e.InnerException); return true; }
            // Any message that returns IEnumerator runs as a coroutine here, while Unity allows
            // this for Start but refuses it for Update.
            if (result is System.Collections.IEnumerator routine && this is MonoBehaviour mb) mb.StartCoroutine(routine);
            return true;
        }
    }
}
