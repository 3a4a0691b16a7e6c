// Stand-in for the AppLovin SDK, which can't be had here: once given an SDK key it loads and shows
// interstitials and rewarded videos, printing what it does; with an empty key every load fails.
using System;

public static class AppLovin
{
    static string sdkKey = "";
    static bool interstitialLoaded, rewardedLoaded;

    public static void Initialize(string key)
    {
        sdkKey = key;
        Console.WriteLine("AppLovin " + key + ": initialised");
    }

    static bool Load(string what)
    {
        Console.WriteLine("AppLovin " + what + " " + sdkKey + (sdkKey != "" ? ": loaded" : ": failed to load"));
        return sdkKey != "";
    }

    static void Show(string what, ref bool loaded)
    {
        if (loaded) Console.WriteLine("AppLovin " + what + " " + sdkKey + ": shown");
        loaded = false;
    }

    public static void PreloadInterstitial() => interstitialLoaded = Load("interstitial");
    public static bool HasPreloadedInterstitial() => interstitialLoaded;
    public static void ShowInterstitial() => Show("interstitial", ref interstitialLoaded);
    public static void LoadRewardedInterstitial() => rewardedLoaded = Load("rewarded video");
    public static void ShowRewardedInterstitial() => Show("rewarded video", ref rewardedLoaded);
}
