// Stand-in for the EZCameraShake asset (EZCameraShake.CameraShaker): headless, for running the game's scripts
// under .NET. PlayShake moves this object's local position about its rest point for a short, fading shake.
using UnityEngine;

namespace EZCameraShake
{
    public class CameraShaker : MonoBehaviour
    {
        public enum eShakeType { FallHit }

        const float Duration = 0.5f;
        const float Amplitude = 0.3f;

        public static CameraShaker Instance;

        Vector3 m_Rest;
        float m_Left;
        float m_Strength;

        void Awake() { Instance = this; }

        /// <summary>Starts a shake of the given kind; intensity 0..1 scales its size.</summary>
        public void PlayShake(eShakeType type, float intensity)
        {
            if (m_Left <= 0f) m_Rest = transform.localPosition;
            m_Left = Duration;
            m_Strength = Amplitude * intensity;
        }

        void Update()
        {
            if (m_Left <= 0f) return;
            m_Left -= Time.deltaTime;
            if (m_Left <= 0f)
            {
                transform.localPosition = m_Rest;
                return;
            }
            float fade = m_Left / Duration * m_Strength, t = Time.time * 60f;
            transform.localPosition = m_Rest + new Vector3(Mathf.Sin(t * 1.3f), Mathf.Sin(t * 1.7f + 1f), Mathf.Sin(t * 1.1f + 2f) * 0.5f) * fade;
        }
    }
}
