// Stand-in for the Unity engine's audio (AudioSource, AudioClip, AudioListener): headless, for running the
// game's scripts under .NET. State only: nothing is heard; a source plays for its clip's length (unscaled time).
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public class AudioSource : Behaviour
    {
        public AudioClip clip { get; set; }
        public float volume { get; set; } = 1f;
        public float pitch { get; set; } = 1f;
        public bool loop { get; set; }
        [System.NonSerialized] bool m_Playing;
        [System.NonSerialized] float m_Started;

        public void Play()
        {
            m_Playing = clip != null;
            m_Started = Time.realtimeSinceStartup;
        }

        public void Stop() { m_Playing = false; }

        /// <summary>True from Play until the clip's length has passed (for ever when looping).</summary>
        public bool isPlaying
        {
            get
            {
                if (!m_Playing || clip == null || !isActiveAndEnabled) return false;
                return loop || Time.realtimeSinceStartup < m_Started + clip.length;
            }
        }
    }

    public class AudioListener : Behaviour
    {
        public static float volume { get; set; } = 1f;
    }
}
