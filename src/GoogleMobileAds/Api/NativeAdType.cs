/*
 * Native ad types; only a custom template type is defined here.
 */
namespace GoogleMobileAds.Api
{
    public enum NativeAdType
    {
        CustomTemplate,
    };
}
