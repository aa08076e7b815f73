// Stand-in for the Google Mobile Ads SDK (GoogleMobileAds.Api): the banner position.
namespace GoogleMobileAds.Api
{
    public enum AdPosition
    {
        Bottom
    }
}
