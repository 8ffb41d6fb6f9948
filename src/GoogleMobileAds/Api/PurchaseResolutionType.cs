/*
 * Outcomes a custom purchase can be resolved with, Failure being the zero value.
 */
namespace GoogleMobileAds.Api
{
    public enum PurchaseResolutionType
    {
        Failure,
        Success,
        Cancelled,
        InvalidProduct,
    };
}
