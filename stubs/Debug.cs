// Stand-in for the Unity engine's UnityEngine.Debug: headless, for running the game's scripts under .NET.
// Every line goes to EngineLoop.LogSink; warnings and errors carry a "WARNING: " / "ERROR: " prefix.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) { EngineLoop.Print(Text(message)); }
        public static void LogWarning(object message) { EngineLoop.Print("WARNING: " + Text(message)); }
        public static void LogError(object message) { EngineLoop.Print("ERROR: " + Text(message)); }

        static string Text(object message) { return message == null ? "Null" : message.ToString(); }
    }
}
