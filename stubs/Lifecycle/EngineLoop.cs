// Stand-in for the Unity engine's player loop, driven by the host: headless, for running the game's scripts
// under .NET. EngineLoop is the host-facing control: scenes and prefabs built in code, frames, input, time.
using System;
using System.Collections.Generic;
using System.IO;

namespace UnityEngine
{
    public static class EngineLoop
    {
        sealed class Scene
        {
            public string Name;
            public Action Build;
        }

        static readonly Dictionary<int, Scene> s_Scenes = new Dictionary<int, Scene>();
        static readonly Dictionary<string, Func<GameObject>> s_Prefabs = new Dictionary<string, Func<GameObject>>();
        static readonly List<string> s_GuiLabels = new List<string>();
        static readonly List<KeyValuePair<float, Action>> s_Timers = new List<KeyValuePair<float, Action>>();
        static readonly List<Action> s_ResetHooks = new List<Action>();
        static int s_PendingLoad = -1;
        static string s_PersistentDataPath = Path.Combine(AppContext.BaseDirectory, "save");

        /// <summary>Folder of PlayerPrefs.txt and Application.persistentDataPath; setting it reloads PlayerPrefs.</summary>
        public static string PersistentDataPath
        {
            get { return s_PersistentDataPath; }
            set
            {
                s_PersistentDataPath = value;
                PlayerPrefs.Reload();
            }
        }

        /// <summary>Folder that Resources.Load&lt;TextAsset&gt;(name) reads name.txt from.</summary>
        public static string ResourcesRoot { get; set; } = Path.Combine(AppContext.BaseDirectory, "Resources");

        /// <summary>Where Debug.Log and friends print.</summary>
        public static Action<string> LogSink { get; set; } = Console.WriteLine;

        /// <summary>The GUI.Label texts of the last frame's OnGUI.</summary>
        public static IReadOnlyList<string> GuiLabels { get { return s_GuiLabels; } }

        internal static void Print(string line) { LogSink?.Invoke(line); }
        internal static void AddGuiLabel(string text) { s_GuiLabels.Add(text); }

        // ---- scenes and prefabs ----

        /// <summary>A scene is built in code by build(); Awake/OnEnable of what it creates run after it returns.</summary>
        public static void RegisterScene(int index, string name, Action build)
        {
            s_Scenes[index] = new Scene { Name = name, Build = build };
        }

        /// <summary>The first Resources.Load(path) runs build() in asset mode: the objects it creates are a
        /// prefab asset (no lifecycle, not in the scene); Instantiate makes live copies.</summary>
        public static void RegisterPrefab(string path, Func<GameObject> build) { s_Prefabs[path] = build; }

        internal static Func<GameObject> PrefabBuilder(string path)
        {
            return s_Prefabs.TryGetValue(path, out Func<GameObject> b) ? b : null;
        }

        internal static int SceneIndex(string name)
        {
            foreach (KeyValuePair<int, Scene> kv in s_Scenes)
                if (kv.Value.Name == name) return kv.Key;
            Debug.LogError("Scene '" + name + "' couldn't be loaded because it has not been registered");
            return -1;
        }

        internal static void RequestLoad(int index)
        {
            if (index < 0) return;
            if (!s_Scenes.ContainsKey(index))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been registered");
                return;
            }
            s_PendingLoad = index;
        }

        /// <summary>Loads the scene at once (the host's start, tests).</summary>
        public static void LoadLevelNow(int index)
        {
            s_PendingLoad = -1;
            if (!s_Scenes.TryGetValue(index, out Scene scene))
            {
                Debug.LogError("Scene " + index + " couldn't be loaded because it has not been registered");
                return;
            }
            World.DestroyScene();
            World.Compact();
            Application.loadedLevel = index;
            Application.loadedLevelName = scene.Name;
            World.WakeSuspend++;
            try { scene.Build(); }
            catch (Exception ex) { Debug.LogError("Building scene " + index + " threw " + ex); }
            finally { World.WakeSuspend--; }
            World.WakeAll();
        }

        // ---- frames ----

        /// <summary>One frame of 1/60 s, in Unity's order.</summary>
        public static void Frame()
        {
            Time.Advance();
            Input.BeginFrame();
            if (s_PendingLoad >= 0) LoadLevelNow(s_PendingLoad);
            RunTimers();
            RunStarts();
            PhysicsStep.Run();
            Messages.Broadcast("Update");
            Coroutines.RunFrameWaits();
            Messages.Broadcast("LateUpdate");
            Camera.RenderAll();
            s_GuiLabels.Clear();
            Messages.Broadcast("OnGUI");
            Coroutines.RunEndOfFrame();
            World.ProcessPendingDestroys();
            World.Compact();
        }

        public static void Frames(int n)
        {
            for (int i = 0; i < n; i++) Frame();
        }

        /// <summary>Frames until this much unscaled time has passed.</summary>
        public static void RunSeconds(float s) { Frames((int)Math.Ceiling(s * 60f - 0.001f)); }

        static void RunStarts()
        {
            for (int pass = 0; pass < 16; pass++)
            {
                bool any = false;
                foreach (Component c in World.Components.ToArray())
                {
                    if (!(c is MonoBehaviour mb) || mb.m_Destroyed || mb.m_Started || !mb.m_Awoken || !mb.m_EnabledState) continue;
                    mb.m_Started = true;
                    any = true;
                    Messages.Invoke(mb, "Start");
                }
                if (!any) break;
            }
        }

        /// <summary>Runs the action at the start of the first frame at least this much unscaled time later
        /// (outside services answering, such as the ad and share stand-ins).</summary>
        internal static void After(float seconds, Action action)
        {
            s_Timers.Add(new KeyValuePair<float, Action>(Time.realtimeSinceStartup + seconds, action));
        }

        static void RunTimers()
        {
            List<Action> due = new List<Action>();
            for (int i = 0; i < s_Timers.Count; i++)
            {
                if (s_Timers[i].Key > Time.realtimeSinceStartup + 0.0001f) continue;
                due.Add(s_Timers[i].Value);
                s_Timers.RemoveAt(i--);
            }
            foreach (Action a in due)
            {
                try { a(); }
                catch (Exception ex) { Debug.LogError("Callback threw " + ex); }
            }
        }

        internal static void OnReset(Action hook) { s_ResetHooks.Add(hook); }

        // ---- host input and device ----

        /// <summary>Queues a key change; each key takes one change per frame, so a press and release set
        /// before the same frame still give a frame of the press and then one of the release.</summary>
        public static void SetKey(KeyCode key, bool down) { Input.Queue((int)key, down); }

        public static void SetMouseButton(int button, bool down) { Input.Queue((int)KeyCode.Mouse0 + button, down); }

        /// <summary>Screen pixels, origin bottom left.</summary>
        public static void SetMousePosition(Vector3 screenPos) { Input.s_MousePosition = screenPos; }

        public static void SetScreen(int width, int height)
        {
            Screen.width = width;
            Screen.height = height;
        }

        public static void SendApplicationPause(bool paused) { SendToActive("OnApplicationPause", paused); }

        static void SendToActive(string message, bool value)
        {
            foreach (Component c in World.Components.ToArray())
                if (c is MonoBehaviour mb && !mb.m_Destroyed && mb.m_Awoken && mb.m_GameObject.activeInHierarchy)
                    Messages.Invoke(mb, message, value);
        }

        /// <summary>For tests: every object dropped without messages, registries, caches, time, input,
        /// application state and random seed back to their defaults, PlayerPrefs reloaded.</summary>
        public static void Reset()
        {
            World.Reset();
            Coroutines.Reset();
            PhysicsStep.Reset();
            s_Scenes.Clear();
            s_Prefabs.Clear();
            s_GuiLabels.Clear();
            s_Timers.Clear();
            s_PendingLoad = -1;
            Resources.Reset();
            Time.Reset();
            Input.Reset();
            Application.Reset();
            SystemInfo.Reset();
            SetScreen(1334, 750);
            Screen.dpi = 320f;
            RenderSettings.Reset();
            Shader.Reset();
            RenderTexture.Reset();
            AudioListener.volume = 1f;
            Random.seed = Random.DefaultSeed;
            foreach (Action hook in s_ResetHooks) hook();
            PlayerPrefs.Reload();
        }
    }
}
