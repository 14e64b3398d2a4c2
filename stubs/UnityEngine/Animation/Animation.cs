// Unity engine stand-in: legacy Animation and Mecanim Animator hold clip and parameter state and animate nothing.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

    public class AnimationClip : Object
    {
        public float length { get; set; }
    }

    public class AnimationState
    {
        public AnimationClip clip;
        public string name;
        public bool enabled;
        public float weight;
        public float time;
        public float speed = 1f;
        public float length => clip.length;
    }

    public class Animation : Behaviour
    {
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();

        public AnimationState this[string name] => states.TryGetValue(name, out AnimationState s) ? s : null;

        public void AddClip(AnimationClip clip, string newName) => states[newName] = new AnimationState { clip = clip, name = newName };

        public AnimationClip GetClip(string name) => this[name]?.clip;

        public bool Play(string animation, PlayMode mode)
        {
            AnimationState s = this[animation];
            if (s == null) return false;
            // Every state is stopped whatever the mode, unlike Unity, where StopSameLayer stops
            // only the clip's layer. No state's time ever advances here.
            Stop();
            s.enabled = true;
            s.weight = 1f;
            return true;
        }

        /// <summary>
        /// fadeLength is ignored and the switch is instant, whereas Unity fades over fadeLength
        /// seconds.
        /// </summary>
        public void CrossFade(string animation, float fadeLength) => Play(animation, PlayMode.StopSameLayer);

        public void Blend(string animation, float targetWeight)
        {
            AnimationState s = this[animation];
            if (s == null) return;
            s.enabled = true;
            s.weight = targetWeight;
        }

        public void Stop()
        {
            foreach (AnimationState s in states.Values) { s.enabled = false; s.time = 0f; s.weight = 0f; }
        }
    }

    public class Animator : Behaviour
    {
        readonly Dictionary<string, object> parameters = new Dictionary<string, object>();
        string stateName;
        public float speed = 1f;

        public void Play(string stateName) => this.stateName = stateName;
        public void SetBool(string name, bool value) => parameters[name] = value;
        public void SetFloat(string name, float value) => parameters[name] = value;
        public void SetInteger(string name, int value) => parameters[name] = value;
        public void SetTrigger(string name) => parameters[name] = true;
    }
}
