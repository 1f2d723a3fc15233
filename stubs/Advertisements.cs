// Stand-in for the Unity Ads SDK (UnityEngine.Advertisements), an ad service, written for this
// project: no ad is fetched or shown. Each ad prints one line; a rewarded one reports Finished
// unless a test's own call has set NextResult for it.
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
        public Action<ShowResult> resultCallback;
    }

    public static class Advertisement
    {
        static bool initialized;

        // The result of the next ad with a callback; it goes back to Finished once reported.
        public static ShowResult NextResult = ShowResult.Finished;

        public static void Initialize(string gameId, bool testMode)
        {
            initialized = true;
            Console.WriteLine($"ads: initialised {gameId}" + (testMode ? " (test mode)" : ""));
        }

        public static bool IsReady(string placementId) => initialized;

        public static void Show() => Console.WriteLine("ads: interstitial shown");

        public static void Show(string placementId, ShowOptions options)
        {
            var result = NextResult;
            NextResult = ShowResult.Finished;
            Console.WriteLine($"ads: {placementId} shown, {result}");
            options?.resultCallback?.Invoke(result);
        }
    }
}
