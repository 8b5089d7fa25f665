/*
 * Platform calls that start the ads SDK with an app ID and set app volume, muting and iOS
 * background pausing.
 */
namespace GoogleMobileAds.Common
{
    // This interface defines the interactions between the common script and 
    // platform specific code for the MobileAds class.
    public interface IMobileAdsClient
    {
        void Initialize(string appId);

        void SetApplicationVolume(float volume);

        void SetApplicationMuted(bool muted);

        void SetiOSAppPauseOnBackground(bool pause);
    }
}
