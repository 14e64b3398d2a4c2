// Unity engine stand-in: coroutines and what they can yield (null, WaitForSeconds, another routine).
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction { }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
    }
    public sealed class Coroutine : YieldInstruction
    {
        readonly MonoBehaviour m_owner;
        readonly Stack<IEnumerator> m_stack = new Stack<IEnumerator>();
        internal bool done;
        float m_resumeAt = -1f;
        int m_stepFrame;
        Coroutine m_waitFor;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine)
        {
            m_owner = owner;
            m_stack.Push(routine);
        }

        internal bool ready { get { return !done && Time.frameCount > m_stepFrame && Time.time >= m_resumeAt && (m_waitFor == null || m_waitFor.done); } }

        internal void stop() { done = true; m_owner.coroutines.Remove(this); }

        //! Runs the routine until its next yield and records what it waits for.
        internal void step()
        {
            m_resumeAt = -1f; m_waitFor = null; m_stepFrame = Time.frameCount;
            while (!done)
            {
                IEnumerator top = m_stack.Peek();
                bool more;
                try { more = top.MoveNext(); }
                catch (Exception e) { Debug.LogException(e); stop(); return; }
                if (!more)
                {
                    m_stack.Pop();
                    if (m_stack.Count == 0) { stop(); return; }
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator nested) { m_stack.Push(nested); continue; }
                if (current is Coroutine other) { if (!other.done) { m_waitFor = other; return; } continue; }
                if (current is WaitForSeconds w) m_resumeAt = Time.time + w.seconds;
                return;
            }
        }
    }
}
