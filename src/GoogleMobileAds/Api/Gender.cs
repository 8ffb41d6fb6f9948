/*
 * Three gender values, with Unknown as the zero default value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown,
        Male,
        Female,
    };
}
