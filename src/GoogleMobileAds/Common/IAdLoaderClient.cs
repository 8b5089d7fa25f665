/*
 * A platform client takes an ad request through LoadAd and answers with one of two events: a load
 * failure or a loaded custom native template ad.
 */
namespace GoogleMobileAds.Common
{
    using GoogleMobileAds.Api;
    using System;

    // This interface defines the interactions between the common script and 
    // platform specific code for the AdLoader class.
    public interface IAdLoaderClient
    {
        event EventHandler<AdFailedToLoadEventArgs> OnAdFailedToLoad;

        event EventHandler<CustomNativeEventArgs> OnCustomNativeTemplateAdLoaded;

        void LoadAd(AdRequest request);
    }
}
