namespace GoogleMobileAds.Common
{
    using System;
    using UnityEngine;
    using GoogleMobileAds.Api;

    // This interface represents a client interface for mediating requests between
    // a mobile ad SDK and a Unity MonoBehaviour.
    internal interface INativeExpressAdClient
    {
        /// <summary>
        /// Outcomes arrive through these events; LoadAd returns nothing.
        /// </summary>
        event EventHandler<EventArgs> OnAdLoaded;

        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<EventArgs> OnAdOpening;

        event EventHandler<EventArgs> OnAdClosed;

        event EventHandler<EventArgs> OnAdLeavingApplication;

        /// <summary>
        /// Two overloads: one anchors the view at an AdPosition, the other places it at explicit x
        /// and y coordinates.
        /// </summary>
        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, AdPosition position);

        void CreateNativeExpressAdView(string adUnitId, AdSize adSize, int x, int y);

        void LoadAd(AdRequest request);

        /// <summary>
        /// Show and Hide act on the view made by CreateNativeExpressAdView. Destroy removes it.
        /// </summary>
        void ShowNativeExpressAdView();

        void HideNativeExpressAdView();

        void DestroyNativeExpressAdView();
    }
}
