namespace GoogleMobileAds.Api
{
    // Specifies the structure of native ads.
    public enum NativeAdType
    {
        // Structure based on developer defined fields.
        CustomTemplate
    }
}
