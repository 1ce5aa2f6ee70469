/*
 * Native ad kinds; CustomTemplate is the only member and, being zero, the default.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate = 0,
    }
}
