// Stand-in for the Unity engine's UnityEngine.Time: headless, for running the game's scripts under .NET.
// Time is simulated: every EngineLoop.Frame() is 1/60 s, so runs are fast and repeatable.
namespace UnityEngine
{
    public static class Time
    {
        public const float FrameLength = 1f / 60f;

        public static float deltaTime { get; internal set; } = FrameLength;
        public static float unscaledDeltaTime { get; internal set; } = FrameLength;
        public static float time { get; internal set; }
        public static float realtimeSinceStartup { get; internal set; }
        public static int frameCount { get; internal set; }
        public static float timeScale { get; set; } = 1f;

        internal static void Reset()
        {
            deltaTime = unscaledDeltaTime = FrameLength;
            time = realtimeSinceStartup = 0f;
            frameCount = 0;
            timeScale = 1f;
        }

        internal static void Advance()
        {
            frameCount++;
            unscaledDeltaTime = FrameLength;
            deltaTime = FrameLength * timeScale;
            time += deltaTime;
            realtimeSinceStartup += FrameLength;
        }
    }
}
