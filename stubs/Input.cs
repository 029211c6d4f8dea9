// Stand-in for the Unity engine's input (UnityEngine.Input, KeyCode): headless, for running the game's scripts
// under .NET. The host feeds keys, mouse buttons and the mouse position through EngineLoop.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Keys and mouse buttons share one code space, with button n stored as Mouse0 plus n. Queued
    /// changes wait for BeginFrame, which applies at most one per key each frame and fills the
    /// held, down and up sets that the getters read.
    /// </summary>
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Clear = 12, Return = 13, Pause = 19, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        Delete = 127,
        Keypad0 = 256, Keypad1, Keypad2, Keypad3, Keypad4, Keypad5, Keypad6, Keypad7, Keypad8, Keypad9,
        KeypadEnter = 271,
        UpArrow = 273, DownArrow = 274, RightArrow = 275, LeftArrow = 276,
        Insert = 277, Home = 278, End = 279, PageUp = 280, PageDown = 281,
        F1 = 282, F2, F3, F4, F5, F6, F7, F8, F9, F10, F11, F12,
        RightShift = 303, LeftShift = 304, RightControl = 305, LeftControl = 306, RightAlt = 307, LeftAlt = 308,
        Mouse0 = 323, Mouse1, Mouse2, Mouse3, Mouse4, Mouse5, Mouse6,
    }

    public static class Input
    {
        static readonly HashSet<int> s_Held = new HashSet<int>();
        static readonly HashSet<int> s_Down = new HashSet<int>();
        static readonly HashSet<int> s_Up = new HashSet<int>();
        static readonly Dictionary<int, Queue<bool>> s_Queued = new Dictionary<int, Queue<bool>>();
        internal static Vector3 s_MousePosition;

        public static bool GetKey(KeyCode key) { return s_Held.Contains((int)key); }
        public static bool GetKeyDown(KeyCode key) { return s_Down.Contains((int)key); }
        public static bool GetMouseButtonDown(int button) { return s_Down.Contains((int)KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return s_Up.Contains((int)KeyCode.Mouse0 + button); }
        public static Vector3 mousePosition { get { return s_MousePosition; } }

        internal static void Queue(int code, bool down)
        {
            if (!s_Queued.TryGetValue(code, out Queue<bool> q)) s_Queued[code] = q = new Queue<bool>();
            q.Enqueue(down);
        }

        /// <summary>Frame start: at most one state change per key, giving the Down/Up edges of this frame.</summary>
        internal static void BeginFrame()
        {
            s_Down.Clear();
            s_Up.Clear();
            foreach (KeyValuePair<int, Queue<bool>> kv in s_Queued)
                while (kv.Value.Count > 0)
                {
                    bool down = kv.Value.Dequeue();
                    if (down == s_Held.Contains(kv.Key)) continue;
                    if (down) { s_Held.Add(kv.Key); s_Down.Add(kv.Key); }
                    else { s_Held.Remove(kv.Key); s_Up.Add(kv.Key); }
                    break;
                }
        }

        internal static void Reset()
        {
            s_Held.Clear();
            s_Down.Clear();
            s_Up.Clear();
            s_Queued.Clear();
            s_MousePosition = Vector3.zero;
        }
    }
}
