// Stand-in for the Prime31 Android plugins (Prime31.EtceteraAndroid, GPGSnapshot): headless, for running the
// game's scripts under .NET. Immersive mode is only recorded.
namespace Prime31
{
    public static class EtceteraAndroid
    {
        public static bool immersiveMode { get; private set; }

        public static void enableImmersiveMode(bool shouldEnable) { immersiveMode = shouldEnable; }
    }

    /// <summary>A saved-game snapshot from Google Play Games.</summary>
    public class GPGSnapshot
    {
        public byte[] snapshotData;
    }
}
