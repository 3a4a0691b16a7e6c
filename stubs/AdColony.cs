// Stand-in for the AdColony SDK, which can't be had here: an IAds that configures, requests and
// shows interstitials, printing what it does; a request for an empty zone fails.
using System;

namespace AdColony
{
    public class AppOptions { }

    public class AdOptions { }

    public class Zone
    {
        public string Identifier;
    }

    public class InterstitialAd
    {
        public string ZoneId;
    }

    public class AdColonyClient : IAds
    {
        public event Action<InterstitialAd> OnRequestInterstitial;

        string appId = "";
        AppOptions appOptions;

        public void Configure(string appId, AppOptions options, params string[] zoneIds)
        {
            this.appId = appId;
            appOptions = options;
            Console.WriteLine("AdColony " + appId + " configured for zones " + string.Join(",", zoneIds));
        }

        public void RequestInterstitialAd(string zoneId, AdOptions adOptions)
        {
            bool received = appId != "" && zoneId != "";
            Console.WriteLine("AdColony interstitial " + zoneId + (received ? ": received" : ": failed to load"));
            // In this stub the callback fires during the request itself, whereas the SDK reports a
            // received ad later, once the network answers.
            if (received) OnRequestInterstitial?.Invoke(new InterstitialAd { ZoneId = zoneId });
        }

        public void ShowAd(InterstitialAd ad) => Console.WriteLine("AdColony interstitial " + ad.ZoneId + ": shown");
        public void CancelAd(InterstitialAd ad) => Console.WriteLine("AdColony interstitial " + ad.ZoneId + ": cancelled");
        public void DestroyAd(string id) { }
        public Zone GetZone(string zoneId) => new Zone { Identifier = zoneId };
        /// <summary>
        /// Gives a fixed string here instead of the SDK's version.
        /// </summary>
        public string GetSDKVersion() => "stand-in";
        public string GetUserID() => "";
        public void SetAppOptions(AppOptions options) => appOptions = options;
        public AppOptions GetAppOptions() => appOptions;
        public void SendCustomMessage(string type, string content) { }
        public void LogInAppPurchase(string transactionId, string productId, int purchasePriceMicro, string currencyCode) { }
    }
}
