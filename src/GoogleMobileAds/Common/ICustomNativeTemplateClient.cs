using System.Collections.Generic;

namespace GoogleMobileAds.Common
{
    // The client interface for managing the operations and state of Unified Native Ads that are
    // backed by a template ad so developers can assign their own assets in a native ad format.
    internal interface ICustomNativeTemplateClient
    {
        // Return the template id of the native template ad format.
        string GetTemplateId();

        // Return the UTF-8 encoded representation of an image from a custom native ad.
        byte[] GetImageByteArray(string key);

        // Returns an available name that was populated.
        List<string> GetAvailableAssetNames();

        // Return the UTF-8 encoded text of a custom native ad.
        string GetText(string key);

        // Inform the Mobile Ads SDK that a native custom template ad was clicked.
        void PerformClick(string assetName);

        // This method tells the Google Mobile Ads SDK that you have displayed the native ad.
        void RecordImpression();
    }
}
