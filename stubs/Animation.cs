// Stand-in for the Unity engine's legacy animation and particles (Animation, AnimationState, AnimationClip,
// ParticleSystem): headless, for running the game's scripts under .NET. State only: which clip plays and for
// how long (game time); nothing moves.
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class AnimationClip : Object
    {
        public AnimationClip() { }

        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        /// <summary>
        /// Settable here; in Unity, AnimationClip.length is read-only and comes from the clip's
        /// keys.
        /// </summary>
        public float length { get; set; }
    }

    public class AnimationState
    {
        internal AnimationState(string name, AnimationClip clip)
        {
            this.name = name;
            this.clip = clip;
        }

        public string name { get; }
        public AnimationClip clip { get; }
        public float length { get { return clip != null ? clip.length : 0f; } }
    }

    public class Animation : Behaviour, IEnumerable
    {
        internal List<AnimationState> m_States = new List<AnimationState>();
        [System.NonSerialized] string m_Playing;
        [System.NonSerialized] float m_End;

        /// <summary>The default clip, played by Play().</summary>
        public AnimationClip clip { get; set; }

        public void AddClip(AnimationClip clip, string newName)
        {
            m_States.RemoveAll(s => s.name == newName);
            m_States.Add(new AnimationState(newName, clip));
        }

        public int GetClipCount() { return m_States.Count; }

        public AnimationClip GetClip(string name)
        {
            AnimationState state = m_States.Find(s => s.name == name);
            return state != null ? state.clip : null;
        }

        public IEnumerator GetEnumerator() { return m_States.GetEnumerator(); }

        public bool Play()
        {
            if (clip == null) return false;
            Begin(clip.name, clip.length);
            return true;
        }

        public bool Play(string animation)
        {
            AnimationState state = m_States.Find(s => s.name == animation);
            if (state == null)
            {
                Debug.LogWarning("The animation state " + animation + " could not be played because it couldn't be found!");
                return false;
            }
            Begin(state.name, state.length);
            return true;
        }

        void Begin(string name, float length)
        {
            m_Playing = name;
            // The stub has no wrap mode, so isPlaying turns false after one length of game time
            // even for a clip meant to loop, which Unity keeps playing until stopped.
            m_End = Time.time + length;
        }

        /// <summary>True until the played clip's length of game time has passed.</summary>
        public bool isPlaying { get { return m_Playing != null && Time.time < m_End && isActiveAndEnabled; } }
    }

    public class ParticleSystem : Component
    {
        public float duration { get; set; } = 5f;
        public float startSpeed { get; set; } = 5f;
        public float startSize { get; set; } = 1f;
        [System.NonSerialized] bool m_Playing;

        public void Play() { m_Playing = true; }

        public void Stop() { m_Playing = false; }

        /// <summary>Loops (Unity's default) until stopped.</summary>
        public bool isPlaying { get { return m_Playing; } }
    }
}
