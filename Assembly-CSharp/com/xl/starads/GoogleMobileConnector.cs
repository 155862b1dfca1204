using UnityEngine;
using GoogleMobileAds.Api;

namespace com.xl.starads
{
/// <summary>
/// Found by name in StarADS.Create as the type string plus "Connector", so renaming this class
/// breaks that lookup.
/// </summary>
public class GoogleMobileConnector: StarADSConnector
{
    InterstitialAd interstitial;
    RewardedAd rewardedVideo;

    /// <summary>
    /// Must be called first; the other overrides dereference the two ad objects it creates.
    /// </summary>
    public override void init(ADSSet adsInfoSet,GameObject gameobject)
    {
        type = StarADSType.Type_GoogleMobile;
        // The cast throws unless the set passed is a GoogleMobileSet.
        GoogleMobileSet set = (GoogleMobileSet)adsInfoSet;
        Debug.Log("InterstitialAd:" + set.InterstitialAd);

        interstitial = new InterstitialAd(set.InterstitialAd);
        interstitial.OnLoaded += sendCacheInterstitialEvent;
        interstitial.OnShown += sendDisplayInterstitial;
        // Interstitial and rewarded ad share sendClose and sendFailToLoadInPlayEvent, so a
        // listener cannot tell those events apart by ad kind.
        interstitial.OnClosed += sendClose;
        interstitial.OnFailed += sendFailToLoadInPlayEvent;

        rewardedVideo = new RewardedAd(set.RewardVideoAd);
        rewardedVideo.OnLoaded += sendCacheRewardedVideoEvent;
        rewardedVideo.OnShown += sendDisplayRewardedVideo;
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
        Debug.Log("GoogleMobileConnector:showInterstitial");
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
