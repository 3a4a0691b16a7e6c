// Stand-in for the Heyzap SDK, which can't be had here: started with a publisher id, its
// interstitial is available and prints when shown; an empty id fails.
using System;

public static class HeyzapAds
{
    static string publisherId = "";

    public static void Start(string id)
    {
        publisherId = id;
        Console.WriteLine("Heyzap " + id + (IsAvailable() ? ": started" : ": failed to start"));
    }

    public static bool IsAvailable() => publisherId != "";

    public static void ShowInterstitial()
    {
        if (IsAvailable()) Console.WriteLine("Heyzap interstitial " + publisherId + ": shown");
    }

    public static void ShowMediationTestSuite() => Console.WriteLine("Heyzap test suite " + publisherId + ": shown");
}
