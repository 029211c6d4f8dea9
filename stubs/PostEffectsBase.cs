// Stand-in for Unity Standard Assets' image effect base (UnityStandardAssets.ImageEffects.PostEffectsBase):
// headless, for running the game's scripts under .NET. Only the support checks and material creation that
// the game's post effect uses.
using UnityEngine;

namespace UnityStandardAssets.ImageEffects
{
    [ExecuteInEditMode]
    [RequireComponent(typeof(Camera))]
    public class PostEffectsBase : MonoBehaviour
    {
        protected bool isSupported = true;

        /// <summary>A new material for the shader, or the given one if it already uses it; null (and the
        /// effect disabled) when the shader is missing or unsupported.</summary>
        protected Material CheckShaderAndCreateMaterial(Shader s, Material m2Create)
        {
            if (!s)
            {
                Debug.Log("Missing shader in " + ToString());
                enabled = false;
                return null;
            }
            if (s.isSupported && m2Create && m2Create.shader == s) return m2Create;
            if (!s.isSupported)
            {
                NotSupported();
                Debug.Log("The shader " + s + " on effect " + ToString() + " is not supported on this platform!");
                return null;
            }
            return new Material(s) { hideFlags = HideFlags.DontSave };
        }

        protected void OnEnable() { isSupported = true; }

        protected void Start() { CheckResources(); }

        public virtual bool CheckResources()
        {
            Debug.LogWarning("CheckResources () for " + ToString() + " should be overwritten.");
            return isSupported;
        }

        protected bool CheckSupport(bool needDepth)
        {
            isSupported = true;
            if (!SystemInfo.supportsImageEffects)
            {
                NotSupported();
                return false;
            }
            return true;
        }

        protected void ReportAutoDisable()
        {
            Debug.LogWarning("The image effect " + ToString() + " has been disabled as it's not supported on the current platform.");
        }

        protected void NotSupported()
        {
            enabled = false;
            isSupported = false;
        }
    }
}
