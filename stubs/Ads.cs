// Stand-in for Unity Ads (UnityEngine.Advertisements): headless and offline, for running the game's scripts
// under .NET. Placements are ready once initialized while the device is online; Show "plays" an ad for one
// second of unscaled time, then answers through the callback with Advertisement.NextResult: the viewer
// watched it to the end (Finished) unless a test sets Skipped or Failed. Showing an ad is no payment.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        const float PlaybackSeconds = 1f;

        static Advertisement() { EngineLoop.OnReset(ResetState); }

        /// <summary>The answer the next ad views give; a test sets Skipped or Failed for an ad not watched.</summary>
        public static ShowResult NextResult { get; set; } = ShowResult.Finished;

        public static bool isSupported { get { return true; } }
        public static bool isInitialized { get; private set; }
        public static bool isShowing { get; private set; }

        public static void Initialize(string gameId, bool testMode = false)
        {
            isInitialized = true;
        }

        public static bool IsReady() { return IsReady(null); }

        public static bool IsReady(string placementId)
        {
            return isInitialized && !isShowing && Application.internetReachability != NetworkReachability.NotReachable;
        }

        public static void Show(string placementId, ShowOptions options)
        {
            Action<ShowResult> callback = options != null ? options.resultCallback : null;
            if (!IsReady(placementId))
            {
                Debug.LogWarning("Ad placement " + placementId + " is not ready");
                EngineLoop.After(0f, () => callback?.Invoke(ShowResult.Failed));
                return;
            }
            isShowing = true;
            Debug.Log("Ad shown: " + placementId);
            EngineLoop.After(PlaybackSeconds, () =>
            {
                isShowing = false;
                callback?.Invoke(NextResult);
            });
        }

        static void ResetState()
        {
            NextResult = ShowResult.Finished;
            isInitialized = isShowing = false;
        }
    }
}
