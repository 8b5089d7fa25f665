/*
 * Reads a loaded custom native template ad (its template ID, asset names, and text or image bytes
 * by asset key) and reports clicks on named assets and impressions.
 */
namespace GoogleMobileAds.Common
{
    using System.Collections.Generic;

    // This interface defines the interactions between the common script and 
    // platform specific code for the CustomNativeTemplateAd class.
    public interface ICustomNativeTemplateClient
    {
        string GetTemplateId();

        byte[] GetImageByteArray(string key);

        List<string> GetAvailableAssetNames();

        string GetText(string key);

        void PerformClick(string assetName);

        void RecordImpression();
    }
}
