/*
 * Gender values in the ads API, with Unknown as zero, the enum default.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2
    }
}
