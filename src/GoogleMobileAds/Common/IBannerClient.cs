using System;
using GoogleMobileAds.Api;

namespace GoogleMobileAds.Common
{
    /// <summary>
    /// Every method returns void, so whether a request worked is known only through OnAdLoaded and
    /// OnAdFailedToLoad. After a click, OnAdOpening, OnAdClosed and OnAdLeavingApplication report
    /// what the user did.
    /// </summary>
    internal interface IBannerClient
    {
        // Called when an ad request has successfully loaded.
        event EventHandler<EventArgs> OnAdLoaded;

        // Called when an ad request failed to load.
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        // Called when an ad opens an overlay that covers the screen.
        event EventHandler<EventArgs> OnAdOpening;

        // Called when the user is about to return to the application after clicking on an ad.
        event EventHandler<EventArgs> OnAdClosed;

        // Called when the ad click caused the user to leave the application.
        event EventHandler<EventArgs> OnAdLeavingApplication;

        // Creates a banner view of the given size at the given position.
        void CreateBannerView(string adUnitId, AdSize adSize, AdPosition position);

        // Loads an ad.
        void LoadAd(AdRequest request);

        // Shows the banner.
        void ShowBannerView();

        // Hides the BannerView from the screen.
        void HideBannerView();

        // Destroys the banner view.
        void DestroyBannerView();
    }
}
