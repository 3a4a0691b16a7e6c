namespace GoogleMobileAds.Common
{
    using UnityEngine;
    using GoogleMobileAds.Api;
    using System;

    // This interface represents a client interface for mediating requests between
    // a mobile ad SDK and a Unity MonoBehaviour.
    internal interface IInterstitialClient
    {
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Create precedes LoadAd, since LoadAd takes no unit id.
        /// </summary>
        void CreateInterstitialAd(string adUnitId);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Besides the OnAdLoaded event, IsLoaded is the only way this interface reports readiness
        /// before ShowInterstitial.
        /// </summary>
        bool IsLoaded();

        void ShowInterstitial();

        void DestroyInterstitial();
    }
}
