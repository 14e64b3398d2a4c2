// Unity engine stand-in: MonoBehaviour, with coroutines and Invoke run by the stand-in's player loop.
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class MonoBehaviour : Behaviour
    {
        internal readonly List<Coroutine> coroutines = new List<Coroutine>();
        internal readonly List<EngineLoop.PendingInvoke> invokes = new List<EngineLoop.PendingInvoke>();

        //! Runs the routine at once up to its first yield, then from the player loop.
        public Coroutine StartCoroutine(IEnumerator routine)
        {
            var c = new Coroutine(this, routine);
            coroutines.Add(c);
            c.step();
            return c;
        }
        public void StopAllCoroutines() { foreach (Coroutine c in coroutines.ToList()) c.stop(); }

        public void Invoke(string methodName, float time) { invokes.Add(new EngineLoop.PendingInvoke(methodName, Time.time + time, -1f)); }
        public void InvokeRepeating(string methodName, float time, float repeatRate) { invokes.Add(new EngineLoop.PendingInvoke(methodName, Time.time + time, repeatRate)); }
        public void CancelInvoke() { invokes.Clear(); }
        public void CancelInvoke(string methodName) { invokes.RemoveAll(i => i.method == methodName); }
        public bool IsInvoking(string methodName) { return invokes.Any(i => i.method == methodName); }

        internal void stopEverything(bool destroyed)
        {
            StopAllCoroutines();
            if (destroyed) invokes.Clear();
        }
    }
}
