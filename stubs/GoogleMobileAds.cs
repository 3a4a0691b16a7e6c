// Stand-in for the Google Mobile Ads (AdMob) SDK, which can't be had here: the types that the
// client interfaces name, one client for banners, interstitials and native views, and the rewarded
// video. Each prints what it shows or hides; a load with an empty unit id fails.
using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Api
{
    public class AdRequest { }

    public class AdSize
    {
        public static readonly AdSize Banner = new AdSize(320, 50);
        public int Width { get; }
        public int Height { get; }
        public AdSize(int width, int height) { Width = width; Height = height; }
        public override string ToString() => Width + "x" + Height;
    }

    public class AdFailedToLoadEventArgs : EventArgs
    {
        public string Message { get; set; }
    }

    public class CustomNativeEventArgs : EventArgs { }

    /// <summary>
    /// Created with new here, unlike the SDK, which hands out one shared instance through
    /// RewardBasedVideoAd.Instance. Show here raises no reward or close events.
    /// </summary>
    public class RewardBasedVideoAd
    {
        string unitId;
        bool loaded;

        public void LoadAd(AdRequest request, string adUnitId)
        {
            unitId = adUnitId;
            loaded = adUnitId != "";
            Console.WriteLine("AdMob rewarded video " + adUnitId + (loaded ? ": loaded" : ": failed to load"));
        }

        public bool IsLoaded() => loaded;

        public void Show()
        {
            loaded = false;
            Console.WriteLine("AdMob rewarded video " + unitId + ": shown");
        }
    }
}

namespace GoogleMobileAds.Common
{
    internal class AdMobClient : IBannerClient, IInterstitialClient, INativeExpressAdClient
    {
        public event EventHandler<EventArgs> OnAdLoaded;
        public event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;
        public event EventHandler<EventArgs> OnAdOpening;
        public event EventHandler<EventArgs> OnAdClosed;
        public event EventHandler<EventArgs> OnAdLeavingApplication;

        string kind, unitId, place = "";
        bool loaded;

        void Create(string kind, string adUnitId, string place)
        {
            this.kind = kind;
            unitId = adUnitId;
            this.place = place;
        }

        void Print(string what) => Console.WriteLine("AdMob " + kind + " " + unitId + place + ": " + what);

        void Show(bool visible)
        {
            if (loaded) Print(visible ? "shown" : "hidden");
        }

        public void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position) =>
            Create("banner", adUnitId, " " + adSize + " at " + position);
        public void CreateBannerView(string adUnitId, AdSize adSize, int x, int y) =>
            Create("banner", adUnitId, " " + adSize + " at " + x + "," + y);
        public void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position) =>
            Create("native", adUnitId, " " + adSize + " at " + position);
        public void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y) =>
            Create("native", adUnitId, " " + adSize + " at " + x + "," + y);
        public void CreateInterstitialAd(string adUnitId) => Create("interstitial", adUnitId, "");

        public void LoadAd(AdRequest request)
        {
            // In this stub the load finishes inside the call and raises OnAdLoaded before
            // returning, while the SDK loads over the network and raises its events later.
            loaded = unitId != "";
            Print(loaded ? "loaded" : "failed to load");
            if (loaded) OnAdLoaded?.Invoke(this, EventArgs.Empty);
            else OnAdFailedToLoad?.Invoke(this, new AdFailedToLoadEventArgs { Message = "no unit id" });
        }

        public bool IsLoaded() => loaded;

        /// <summary>The viewer closes the interstitial at once.</summary>
        public void ShowInterstitial()
        {
            Show(true);
            loaded = false;
            OnAdClosed?.Invoke(this, EventArgs.Empty);
        }

        public void ShowBannerView() => Show(true);
        public void HideBannerView() => Show(false);
        public void ShowNativeExpressAdView() => Show(true);
        public void HideNativeExpressAdView() => Show(false);
        public void DestroyBannerView() => loaded = false;
        public void DestroyNativeExpressAdView() => loaded = false;
        public void DestroyInterstitial() => loaded = false;
    }
}
