/*
 * Keeps one shared instance that holds the AdMob banner, interstitial, native views and rewarded
 * video, plus the AdColony client; Unity Ads, Heyzap and AppLovin are reached through their static
 * classes. Each network is used in two steps: an init call creates and loads an ad, and a show
 * call displays it. The AdMob and AdColony show calls first check that their ad exists, so calling
 * them before their init does nothing. AdMob interstitials load a new ad after each close, and a
 * rewarded Unity Ads video reports its result back to game_Manager.instance.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Advertisements;
using GoogleMobileAds.Api;
using GoogleMobileAds.Common;

/// <summary>
/// The game's glue to its five ad networks: one instance for the whole run, set up by adInitialize
/// and called by every screen.
/// </summary>
public class AdsManager
{
    public static AdsManager Instance { get; } = new AdsManager();
    /// <summary>
    /// Read only in initAdmobBanner, so it must be set before that call to move the banner to the
    /// top left.
    /// </summary>
    public static bool BannerAtLeft;

    IBannerClient banner;
    IInterstitialClient interstitial;
    readonly Dictionary<string, INativeExpressAdClient> nativeAds = new Dictionary<string, INativeExpressAdClient>();
    readonly RewardBasedVideoAd rewardBasedVideo = new RewardBasedVideoAd();
    readonly AdColony.AdColonyClient adColony = new AdColony.AdColonyClient();
    AdColony.InterstitialAd adColonyAd;

    AdsManager()
    {
        // Every request that returns an ad replaces adColonyAd, so showAdcolonyAD shows the latest
        // one received.
        adColony.OnRequestInterstitial += ad => adColonyAd = ad;
    }

    // AdMob
    public void initAdmobBanner(string id)
    {
        banner = new AdMobClient();
        banner.CreateBannerView(id, AdSize.Banner, BannerAtLeft ? AdPosition.TopLeft : AdPosition.Top);
        banner.LoadAd(new AdRequest());
        // Hidden right after loading, the banner stays out of sight until showBanner is called.
        banner.HideBannerView();
    }

    public void showBanner()
    {
        banner?.ShowBannerView();
    }

    public void hideBanner()
    {
        banner?.HideBannerView();
    }

    public void initAdmobInterstitial(string id)
    {
        interstitial = new AdMobClient();
        interstitial.CreateInterstitialAd(id);
        // Subscribed before the first load, so each close loads a new ad and the next
        // ShowInterstitail call finds one ready.
        interstitial.OnAdClosed += (sender, args) => interstitial.LoadAd(new AdRequest());
        interstitial.LoadAd(new AdRequest());
    }

    public void ShowInterstitail()
    {
        if (interstitial == null)
            return;
        // When no ad is loaded yet, this call only requests one and shows nothing; a later call
        // can show it.
        if (interstitial.IsLoaded())
            interstitial.ShowInterstitial();
        else
            interstitial.LoadAd(new AdRequest());
    }

    void initNativeAd(string size, string id, int width, int height, AdPosition position)
    {
        var nativeAd = new AdMobClient();
        nativeAd.CreateNativeExpressAdView(id, new AdSize(width, height), position);
        nativeAd.LoadAd(new AdRequest());
        nativeAd.HideNativeExpressAdView();
        // One view per size key: a second init for the same size replaces the stored view with the
        // new one.
        nativeAds[size] = nativeAd;
    }

    public void initSmallNativeAd(string id, int width, int height, AdPosition position)
    {
        initNativeAd("small", id, width, height, position);
    }

    public void initMediumNativeAd(string id, int width, int height, AdPosition position)
    {
        initNativeAd("medium", id, width, height, position);
    }

    public void initLargeNativeAd(string id, int width, int height, AdPosition position)
    {
        initNativeAd("large", id, width, height, position);
    }

    public void showNativeAds(string size)
    {
        // Only "small", "medium" and "large" are ever stored; any other key, or a size not yet
        // initialised, does nothing.
        if (nativeAds.TryGetValue(size, out var nativeAd))
            nativeAd.ShowNativeExpressAdView();
    }

    void hideNativeAd(string size)
    {
        if (nativeAds.TryGetValue(size, out var nativeAd))
            nativeAd.HideNativeExpressAdView();
    }

    public void hideSmallNativeAd()
    {
        hideNativeAd("small");
    }

    public void hideMediumNativeAd()
    {
        hideNativeAd("medium");
    }

    public void hideLargeNativeAd()
    {
        hideNativeAd("large");
    }

    public void RequestRewardBasedVideo(string id)
    {
        rewardBasedVideo.LoadAd(new AdRequest(), id);
    }

    public void ShowRewardBasedVideo()
    {
        if (rewardBasedVideo.IsLoaded())
            rewardBasedVideo.Show();
    }

    // Unity Ads
    public void InitUnityadd(string id)
    {
        Advertisement.Initialize(id);
    }

    public void ShowUnityADS()
    {
        if (Advertisement.IsReady())
            Advertisement.Show();
    }

    /// <summary>
    /// Not ready: nothing is shown, and game_Manager's loading text runs on to "Video Not Found!".
    /// </summary>
    public void ShowRewardedUnityADS()
    {
        // Uses the "rewardedVideo" placement, and the result comes back through
        // HandleRewardedResult.
        if (Advertisement.IsReady("rewardedVideo"))
            Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = HandleRewardedResult });
    }

    void HandleRewardedResult(ShowResult result)
    {
        // Any result other than Finished, Skipped or Failed alike, opens the cancel panel. Both
        // branches need game_Manager.instance, which a level scene sets up.
        if (result == ShowResult.Finished)
            game_Manager.instance.GiveRewardOnVideoFinished();
        else
            game_Manager.instance.RewardVideoCanceledPanel();
    }

    // AdColony
    public void initAdcolonyAds(string zoneId, string appId)
    {
        // The same zone id is passed both to Configure and to the request.
        adColony.Configure(appId, new AdColony.AppOptions(), zoneId);
        adColony.RequestInterstitialAd(zoneId, new AdColony.AdOptions());
    }

    public void showAdcolonyAD()
    {
        if (adColonyAd != null)
            adColony.ShowAd(adColonyAd);
    }

    // Heyzap
    public void InitHeyzap(string id)
    {
        HeyzapAds.Start(id);
    }

    public void heyzapShow()
    {
        HeyzapAds.ShowInterstitial();
    }

    public void showTestSuite()
    {
        HeyzapAds.ShowMediationTestSuite();
    }

    // AppLovin
    public void InitAppLovin(string key)
    {
        AppLovin.Initialize(key);
    }

    public void LoadAppLovin()
    {
        AppLovin.PreloadInterstitial();
    }

    public void ShowAppLovin()
    {
        AppLovin.ShowInterstitial();
    }

    public void LoadApLovinRewardedVideo()
    {
        AppLovin.LoadRewardedInterstitial();
    }

    public void ShowApLovinRewardedVideo()
    {
        AppLovin.ShowRewardedInterstitial();
    }

    /// <summary>
    /// Shows one interstitial: Heyzap's, else Unity Ads', else AppLovin's, the first that is ready.
    /// </summary>
    public void showHeyzapUnityApplovin()
    {
        // Checked in a fixed order, so Heyzap wins whenever it is available, and at most one ad is
        // shown.
        if (HeyzapAds.IsAvailable())
            HeyzapAds.ShowInterstitial();
        else if (Advertisement.IsReady())
            Advertisement.Show();
        else if (AppLovin.HasPreloadedInterstitial())
            AppLovin.ShowInterstitial();
    }
}
