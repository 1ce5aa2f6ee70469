/*
 * Gender codes with explicit numbers; Unknown is zero, so it is also the default value.
 */
namespace GoogleMobileAds.Api
{
    public enum Gender
    {
        Unknown = 0,
        Male = 1,
        Female = 2,
    }
}
