/*
 * Defines the client contracts for native ads: a loader that takes an AdRequest and reports the
 * outcome through events, and a loaded template ad that exposes assets by key.
 */
using System;
using System.Collections.Generic;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }

    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        /// <summary>
        /// Clicks are reported per asset name, matching the keys used by the getters above.
        /// </summary>
        void PerformClick(string assetName);

        void RecordImpression();
    }
}
