using System.Runtime.InteropServices;

namespace GoogleMobileAds.iOS
{
    // These are the flags controling the types of native ads that will be requested.
    [StructLayout(LayoutKind.Sequential)]
    public struct NativeAdTypes
    {
        /// <summary>
        /// Sequential layout makes field order part of the native contract, so keep this order.
        /// </summary>
        public bool CustomTemplateAd;

        public bool AppInstallAd;

        public bool ContentAd;
    }
}
