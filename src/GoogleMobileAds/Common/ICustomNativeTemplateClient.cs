namespace GoogleMobileAds.Common
{
    using System;
    using System.Collections.Generic;
    using UnityEngine;
    using GoogleMobileAds.Api;

    // This interface represents a client interface for mediating requests between
    // a mobile ad SDK and a Unity MonoBehaviour.
    internal interface ICustomNativeTemplateClient
    {
        // Returns the CustomNativeTemplateAd's template ID.
        String GetTemplateId();

        // Returns an image as a byte array for the given key.
        byte[] GetImageByteArray(String key);

        // Returns a list of all available asset names.
        List<String> GetAvailableAssetNames();

        // Returns the text of an asset for the given key.
        String GetText(String key);

        // Performs a click action for the given key.
        void PerformClick(String assetName);

        // Records an impression for the custom native template ad.
        void RecordImpression();
    }
}
