using GoogleMobileAds.Api;

/// <summary>
/// Interstitial ads, shown when Play is tapped after a game over.
/// </summary>
public static class GoogleAds
{
    public const string InterstitialAdUnitId = "YOUR_INTERSTITIAL_AD_UNIT_ID";

    private static InterstitialAd interstitial;

    /// <summary>
    /// Shows the loaded interstitial and requests the next one. The first call requests one and
    /// shows it once it is loaded.
    /// </summary>
    public static void ShowAd()
    {
        if (interstitial == null)
            RequestInterstitial();

        if (interstitial.IsLoaded())
        {
            interstitial.Show();
            RequestInterstitial();
        }
    }

    private static void RequestInterstitial()
    {
        interstitial = new InterstitialAd(InterstitialAdUnitId);
        interstitial.LoadAd(new AdRequest.Builder().Build());
    }
}
