// Stand-in for the Google Mobile Ads service (not the service): an interstitial loads at once,
// and showing it prints that it was shown.
using System;

namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
        public class Builder
        {
            public AdRequest Build() => new AdRequest();
        }
    }

    public class InterstitialAd
    {
        private readonly string adUnitId;
        private bool loaded;

        public InterstitialAd(string adUnitId) { this.adUnitId = adUnitId; }

        public void LoadAd(AdRequest request) => loaded = true;

        public bool IsLoaded() => loaded;

        /// <summary>
        /// Shows a loaded ad, which is then used up.
        /// </summary>
        public void Show()
        {
            if (!loaded)
                return;
            Console.WriteLine("Interstitial ad shown: " + adUnitId);
            loaded = false;
        }
    }

    // Empty stand-ins of the types that the plug-in's client interfaces name.
    public class AdSize { }

    public class AdFailedToLoadEventArgs : EventArgs { }

    public class CustomNativeEventArgs : EventArgs { }
}
