// Stand-in for the ads SDK's start-up call (GoogleMobileAds.Api): nothing to start, no ad is ever shown.
namespace GoogleMobileAds.Api
{
    public static class MobileAds
    {
        public static void Initialize(string appId)
        {
        }
    }
}
