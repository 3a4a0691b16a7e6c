// Stand-in for the Unity Ads SDK, which can't be had here: ready once initialised with a game id;
// a video prints that it is shown and reports Finished, or Skipped when the host has asked that
// the viewer close the next one early.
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
        static string gameId = "";

        /// <summary>The host's: the viewer closes the next video early.</summary>
        public static bool closeNextEarly;

        public static void Initialize(string id)
        {
            gameId = id;
            Console.WriteLine("Unity Ads " + id + (IsReady() ? ": initialised" : ": failed to initialise"));
        }

        public static bool IsReady(string placementId = "video") => gameId != "";

        public static void Show(string placementId = "video", ShowOptions options = null)
        {
            Console.WriteLine("Unity Ads " + gameId + " " + placementId + ": shown");
            var result = closeNextEarly ? ShowResult.Skipped : ShowResult.Finished;
            closeNextEarly = false;
            options?.resultCallback?.Invoke(result);
        }
    }
}
