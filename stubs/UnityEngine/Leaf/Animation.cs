// Stand-in for Unity's Animation, AnimationClip and AnimationState: named clips and their states as plain values; a Play completes at once.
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
        public float length { get { return clip.length; } }

        public float normalizedTime
        {
            get { return length > 0f ? time / length : 1f; }
            set { time = value * length; }
        }
    }

    public class Animation : Behaviour
    {
        // The placeholder holds every clip the scripts name, as the shipped prefabs did; nothing animates, so no clip is ever playing.
        readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        AnimationClip defaultClip;

        public AnimationClip clip
        {
            get
            {
                if (defaultClip == null) defaultClip = this[string.IsNullOrEmpty(name) ? "Default" : name].clip;
                return defaultClip;
            }
            set { defaultClip = value; }
        }

        public bool isPlaying { get { return false; } }

        public AnimationState this[string name]
        {
            get
            {
                if (string.IsNullOrEmpty(name)) return null;
                AnimationState state;
                if (!states.TryGetValue(name, out state))
                {
                    AnimationClip named = new AnimationClip();
                    named.name = name;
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

        // The clip runs to its end at once.
        public bool Play(string animation)
        {
            AnimationState state = this[animation];
            if (state == null) return false;
            state.time = state.speed < 0f ? 0f : state.length;
            state.enabled = false;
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
