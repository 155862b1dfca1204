// Stand-in for the InMobi Unity SDK (an ad network): see StandInAd. A placement id of 0 is none.
using AdNetworkStandIns;

namespace InMobiAds
{
    public static class InMobiSdk
    {
        internal static string accountId;

        public static void Init(string accountId) { InMobiSdk.accountId = accountId; }
    }

    public class InMobiInterstitial : StandInAd
    {
        public InMobiInterstitial(string adId, long placementId) : base(InMobiSdk.accountId, adId, placementId == 0 ? null : placementId.ToString()) { }
    }

    public class InMobiRewardedVideo : StandInAd
    {
        public InMobiRewardedVideo(string adId, long placementId) : base(InMobiSdk.accountId, adId, placementId == 0 ? null : placementId.ToString()) { }
    }
}
