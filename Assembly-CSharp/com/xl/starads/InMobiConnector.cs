using UnityEngine;
using InMobiAds;

namespace com.xl.starads
{
/// <summary>
/// Found by name in StarADS.Create as the type string plus "Connector", so renaming this class
/// breaks that lookup.
/// </summary>
public class InMobiConnector: StarADSConnector
{
    InMobiInterstitial interstitial;
    InMobiRewardedVideo rewardedVideo;

    /// <summary>
    /// Call before anything else: isReady, cache and show all use the ads created here.
    /// </summary>
    public override void init(ADSSet adsInfoSet,GameObject gameobject)
    {
        type = StarADSType.Type_InMobi;
        // Any set other than an InMobiSet makes this cast throw InvalidCastException.
        InMobiSet set = (InMobiSet)adsInfoSet;
        Debug.Log("AccountId:" + set.AccountId);
        InMobiSdk.Init(set.AccountId);

        interstitial = new InMobiInterstitial(set.InterstitialAd, set.InterstitialPlaceId);
        interstitial.OnLoaded += sendCacheInterstitialEvent;
        interstitial.OnShown += sendDisplayInterstitial;
        interstitial.OnClosed += sendClose;
        interstitial.OnFailed += sendFailToLoadInPlayEvent;

        rewardedVideo = new InMobiRewardedVideo(set.RewardVideoAd, set.RewardVideoPlaceId);
        rewardedVideo.OnLoaded += sendCacheRewardedVideoEvent;
        rewardedVideo.OnShown += sendDisplayRewardedVideo;
        // Close and failure use the same senders as the interstitial, so those events do not tell
        // the two ad kinds apart.
        rewardedVideo.OnClosed += sendClose;
        rewardedVideo.OnFailed += sendFailToLoadInPlayEvent;
    }

    public override bool isReadyInterstitial()
    {
        return interstitial.IsLoaded();
    }
    public override bool isReadyRewardedVideo()
    {
        return rewardedVideo.IsLoaded();
    }
    public override void cacheInterstitial()
    {
        interstitial.Load();
    }

    public override void showInterstitial()
    {
        Debug.Log("InMobiConnector:showInterstitial");
        interstitial.Show();
    }

    public override void cacheRewardedVideo()
    {
        rewardedVideo.Load();
    }

    public override void showRewardedVideo()
    {
        rewardedVideo.Show();
    }
}
}
