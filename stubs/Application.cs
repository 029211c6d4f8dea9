// Stand-in for the Unity engine's application and device info (Application, Screen, SystemInfo and their
// enums): headless, for running the game's scripts under .NET. The host sets the device state.
using System.IO;

namespace UnityEngine
{
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8,
        Android = 11, LinuxPlayer = 13, LinuxEditor = 16, WebGLPlayer = 17,
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English,
        Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Hungarian, Icelandic, Indonesian, Italian,
        Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian,
        Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified,
        ChineseTraditional, Unknown,
    }

    public static class Application
    {
        public static int loadedLevel { get; internal set; } = -1;
        public static string loadedLevelName { get; internal set; } = string.Empty;
        public static bool isPlaying { get { return true; } }
        /// <summary>
        /// Fixed at Android whatever the host runs on; Unity reports the real platform.
        /// </summary>
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        /// <summary>
        /// The host can set the version, language and reachability here; in Unity these are
        /// read-only and come from the build and the device.
        /// </summary>
        public static string version { get; set; } = "1.0";
        public static SystemLanguage systemLanguage { get; set; } = SystemLanguage.English;
        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        /// <summary>EngineLoop.PersistentDataPath; the folder is created if missing.</summary>
        public static string persistentDataPath
        {
            get
            {
                string p = EngineLoop.PersistentDataPath;
                if (!Directory.Exists(p)) Directory.CreateDirectory(p);
                return p;
            }
        }

        /// <summary>Asks for the scene registered under this index; it loads at the start of the next frame.</summary>
        public static void LoadLevel(int index) { EngineLoop.RequestLoad(index); }
        public static void LoadLevel(string name) { EngineLoop.RequestLoad(EngineLoop.SceneIndex(name)); }

        /// <summary>
        /// Only prints the URL; Unity opens it in the browser or the app that handles it.
        /// </summary>
        public static void OpenURL(string url) { EngineLoop.Print("OpenURL: " + url); }

        internal static void Reset()
        {
            loadedLevel = -1;
            loadedLevelName = string.Empty;
            version = "1.0";
            systemLanguage = SystemLanguage.English;
            internetReachability = NetworkReachability.ReachableViaLocalAreaNetwork;
        }
    }

    public static class Screen
    {
        public static int width { get; internal set; } = 1334;
        public static int height { get; internal set; } = 750;
        public static float dpi { get; internal set; } = 320f;
    }

    /// <summary>Device capabilities; the host may set them (Unity's are read-only).</summary>
    public static class SystemInfo
    {
        public static string deviceModel { get; set; } = "Headless";
        public static bool supportsShadows { get; set; } = true;
        public static bool supportsRenderTextures { get; set; } = true;
        public static bool supportsImageEffects { get; set; } = true;

        internal static void Reset()
        {
            deviceModel = "Headless";
            supportsShadows = supportsRenderTextures = supportsImageEffects = true;
        }
    }
}
