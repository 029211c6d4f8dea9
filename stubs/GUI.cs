// Stand-in for the Unity engine's immediate-mode GUI and layers (GUI, GUIStyle, GUIStyleState, LayerMask):
// headless, for running the game's scripts under .NET. GUI.Label records its text in EngineLoop.GuiLabels.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class GUI
    {
        public static void Label(Rect position, string text) { EngineLoop.AddGuiLabel(text); }
        public static void Label(Rect position, string text, GUIStyle style) { EngineLoop.AddGuiLabel(text); }
    }

    public class GUIStyleState
    {
        public Color textColor { get; set; } = Color.black;
    }

    public class GUIStyle
    {
        public TextAnchor alignment { get; set; }
        public int fontSize { get; set; }
        public GUIStyleState normal { get; set; } = new GUIStyleState();
    }

    public struct LayerMask
    {
        static readonly Dictionary<string, int> s_Layers = new Dictionary<string, int>
        {
            { "Default", 0 }, { "TransparentFX", 1 }, { "Ignore Raycast", 2 }, { "Water", 4 }, { "UI", 5 },
        };

        /// <summary>The layer's index, or -1 for an unknown name.</summary>
        public static int NameToLayer(string layerName) { return s_Layers.TryGetValue(layerName, out int i) ? i : -1; }
    }
}
