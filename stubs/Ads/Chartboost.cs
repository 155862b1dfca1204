// Stand-in for the Chartboost Unity SDK (an ad network): see StandInAd.
using AdNetworkStandIns;

namespace ChartboostSDK
{
    public static class Chartboost
    {
        internal static string appId, appSignature;

        public static void CreateWithAppId(string appId, string appSignature)
        {
            Chartboost.appId = appId;
            Chartboost.appSignature = appSignature;
        }
    }

    public class CBInterstitial : StandInAd
    {
        public CBInterstitial() : base(Chartboost.appId, Chartboost.appSignature) { }
    }

    public class CBRewardedVideo : StandInAd
    {
        public CBRewardedVideo() : base(Chartboost.appId, Chartboost.appSignature) { }
    }
}
