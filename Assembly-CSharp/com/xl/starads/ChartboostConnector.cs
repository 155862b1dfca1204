using UnityEngine;
using ChartboostSDK;

namespace com.xl.starads
{
/// <summary>
/// Found by name in StarADS.Create as the type string plus "Connector", so renaming this class
/// breaks that lookup.
/// </summary>
public class ChartboostConnector: StarADSConnector
{
    CBInterstitial interstitial;
    CBRewardedVideo rewardedVideo;

    /// <summary>
    /// Must run before any other override, which all use the ad objects created here.
    /// </summary>
    public override void init(ADSSet adsInfoSet,GameObject gameobject)
    {
        type = StarADSType.Type_Chartboost;
        // Throws InvalidCastException unless the set is a ChartboostSet.
        ChartboostSet set = (ChartboostSet)adsInfoSet;
        Debug.Log("AppId:" + set.AppId);
        Chartboost.CreateWithAppId(set.AppId, set.Signature);

        interstitial = new CBInterstitial();
        interstitial.OnLoaded += sendCacheInterstitialEvent;
        interstitial.OnShown += sendDisplayInterstitial;
        // Both ad kinds report close and failure through the same senders, so these events do not
        // say which kind closed or failed.
        interstitial.OnClosed += sendClose;
        interstitial.OnFailed += sendFailToLoadInPlayEvent;

        rewardedVideo = new CBRewardedVideo();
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
        Debug.Log("ChartboostConnector:showInterstitial");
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
