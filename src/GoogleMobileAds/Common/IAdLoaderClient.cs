/*
 * Declares the ad-loader client contract: LoadAd takes a request, and results arrive through a
 * failure event or a custom-template loaded event.
 */
using System;
using UnityEngine;
using GoogleMobileAds.Api;
using GoogleMobileAds.iOS;

namespace GoogleMobileAds.Common
{
    internal interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
