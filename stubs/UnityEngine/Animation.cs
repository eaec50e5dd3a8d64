// Stand-in for Unity's Animation, AnimationClip and AnimationState: named clips and their states as plain values; a Play
// sets the clip's end state at once, and the clip counts as playing until its length has passed.
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public float length { get; internal set; }
    }

    public class AnimationState
    {
        public string name { get; internal set; }
        public AnimationClip clip { get; internal set; }
        public bool enabled { get; set; }
        public float speed { get; set; } = 1f;
        public float time { get; set; }
        internal float started;
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 1f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour
    {
        // The placeholder holds every clip the scripts name, as the shipped prefabs did; the prefab's clips (their .anim
        // files hold their lengths) stand in for the blank ones of their names.
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationClip defaultClip;
        AnimationClip[] clips;

        public AnimationClip clip
        {
            get
            {
                if (defaultClip == null) defaultClip = this[string.IsNullOrEmpty(name) ? "Default" : name].clip;
                return defaultClip;
            }
            set { defaultClip = value; }
        }

        public bool isPlaying
        {
            get
            {
                foreach (AnimationState state in states.Values)
                    if (state.enabled && Time.time - state.started < state.length) return true;
                return false;
            }
        }

        public AnimationState this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return null;
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    AnimationClip named = clips == null ? null : System.Array.Find(clips, c => c != null && c.name == name);
                    if (named == null) named = new AnimationClip { name = name };
                    state = new AnimationState { name = name, clip = named };
                    states.Add(name, state);
                }
                return state;
            }
        }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = this[name];
            return state == null ? null : state.clip;
        }

        public bool Play() { return Play(clip.name); }

        // The clip is at its end at once and plays for its length.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            state.time = state.speed < 0f ? 0f : state.length;
            state.started = Time.time;
            state.enabled = state.length > 0f;
            return true;
        }

        public void Stop()
        {
            foreach (AnimationState state in states.Values)
            {
                state.enabled = false;
                state.time = 0f;
            }
        }
    }
}
