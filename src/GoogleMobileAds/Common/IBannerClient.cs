namespace GoogleMobileAds.Common
{
    using System;
    using UnityEngine;
    using GoogleMobileAds.Api;

    // This interface represents a client interface for mediating requests between
    // a mobile ad SDK and a Unity MonoBehaviour.
    internal interface IBannerClient
    {
        /// <summary>
        /// LoadAd returns void, so load success or failure is known only through these events.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Placement is either an AdPosition anchor or explicit x and y coordinates.
        /// </summary>
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateBannerView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Show and Hide toggle the view created above. Destroy removes it.
        /// </summary>
        void ShowBannerView();

        void HideBannerView();

        void DestroyBannerView();
    }
}
