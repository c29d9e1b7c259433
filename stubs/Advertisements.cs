// Stand-in for Unity Ads, which cannot run here and has no server to ask: the stand-in answers for
// the network. A placement is ready once initialised while HasAds is on, unless NotReady names it;
// Show plays the video through at once and hands its callback Result.
using System;

namespace UnityEngine.Advertisements
{
    public enum ShowResult
    {
        Failed,
        Skipped,
        Finished
    }

    public class ShowOptions
    {
        public Action<ShowResult> resultCallback { get; set; }
    }

    public static class Advertisement
    {
        public static bool HasAds = true;
        public static ShowResult Result = ShowResult.Finished;
        public static string NotReady;

        public static bool isInitialized { get; private set; }

        public static void Initialize(string gameId)
        {
            isInitialized = true;
            Console.WriteLine("Unity Ads initialized for game " + gameId);
        }

        public static bool IsReady(string placementId = "default")
        {
            return isInitialized && HasAds && placementId != NotReady;
        }

        public static void Show(string placementId = "default", ShowOptions options = null)
        {
            Console.WriteLine($"Unity Ads {placementId} shown: {Result}");
            options?.resultCallback?.Invoke(Result);
        }
    }
}
