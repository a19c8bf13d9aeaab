// Stand-in for Unity Ads (UnityEngine.Advertisements). There is no ad network: after Initialize
// every zone is ready, and Show prints the video and reports it watched to the end.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult { Failed, Skipped, Finished }

    public class ShowOptions
    {
        public bool pause;
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;
        public static bool isSupported { get { return true; } }
        public static bool allowPrecache { get; set; }

        public static void Initialize(string appId, bool testMode)
        {
            initialized = true;
            Console.WriteLine("ads: Unity Ads initialized for " + appId);
        }

        public static bool isReady(string zoneId) { return initialized; }

        public static void Show(string zoneId, ShowOptions options)
        {
            if (!initialized) return;
            Console.WriteLine("ads: video " + zoneId + " played");
            if (options != null && options.resultCallback != null) options.resultCallback(ShowResult.Finished);
        }
    }
}
