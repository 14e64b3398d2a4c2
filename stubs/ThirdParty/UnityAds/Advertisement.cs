// Unity Ads stand-in (UnityEngine.Advertisements): initialises, never has an ad ready; a video shown anyway ends at once as skipped.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions { public Action<ShowResult> resultCallback; }

    public static class Advertisement
    {
        public static bool isSupported { get { return true; } }

        public static void Initialize(string appId) { Debug.Log("[UnityAds] initialised " + appId); }
        public static bool IsReady(string placementId) { return false; }
        public static void Show(string placementId, ShowOptions options) { options?.resultCallback?.Invoke(ShowResult.Skipped); }
    }
}
