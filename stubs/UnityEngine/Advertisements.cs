// Stand-in for the Unity Ads service (UnityEngine.Advertisements), an ad network: no ads are served.
// It runs on Android and iOS; Initialize makes the placements "video" and "rewardedVideo" ready, and
// Show of a ready placement finishes, of any other fails.
using System;
using System.Linq;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        public static bool isSupported => Application.platform != RuntimePlatform.LinuxPlayer;
        public static bool isInitialized { get; internal set; }

        public static void Initialize(string gameId) { isInitialized = true; }

        public static bool IsReady(string placementId) => isInitialized && new[] { "video", "rewardedVideo" }.Contains(placementId);

        public static void Show(string placementId, ShowOptions options)
        {
            options.resultCallback?.Invoke(IsReady(placementId) ? ShowResult.Finished : ShowResult.Failed);
        }
    }
}
