/*
 * Stand-in for the mobile ads plug-in's argument types: empty, so that the plug-in's interfaces in
 * src/GoogleMobileAds compile; nothing calls them.
 */
namespace GoogleMobileAds.Api
{
    public class AdRequest
    {
    }

    public class AdFailedToLoadEventArgs : System.EventArgs
    {
    }

    public class CustomNativeEventArgs : System.EventArgs
    {
    }
}
