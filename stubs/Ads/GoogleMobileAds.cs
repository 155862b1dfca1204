// Stand-in for the Google Mobile Ads Unity SDK (an ad network): see StandInAd.
using AdNetworkStandIns;

namespace GoogleMobileAds.Api
{
    public class InterstitialAd : StandInAd
    {
        public InterstitialAd(string adUnitId) : base(adUnitId) { }
    }

    public class RewardedAd : StandInAd
    {
        public RewardedAd(string adUnitId) : base(adUnitId) { }
    }
}
