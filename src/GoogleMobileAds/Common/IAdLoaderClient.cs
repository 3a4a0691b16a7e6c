namespace GoogleMobileAds.Common
{
    using System;
    using UnityEngine;
    using GoogleMobileAds.Api;

    // This interface represents a client interface for mediating requests between
    // a mobile ad SDK and a Unity MonoBehaviour.
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        /// <summary>
        /// The only success event here is for custom native template ads; there is no generic
        /// loaded event.
        /// </summary>
        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        /// <summary>
        /// Results come only through the two events above.
        /// </summary>
        void LoadAd(AdRequest request);
    }
}
