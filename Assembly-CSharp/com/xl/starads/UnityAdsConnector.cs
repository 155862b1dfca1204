/*
 * Unity Ads connector that starts the SDK with the configured game id and shows ads from two
 * placements. Results from Advertisement.Show come back through a callback. The callback turns
 * each result into the base class's static events: finished or skipped means displayed and then
 * closed, and failed means a load failure. Readiness checks and show calls use the same placement
 * names, "video" for interstitials and "rewardedVideo" for rewarded ads.
 */
using UnityEngine;
using UnityEngine.Advertisements;

namespace com.xl.starads
{
public class UnityAdsConnector: StarADSConnector
{


    string AccountId;
    string InterstitialId;
    long InterstitialPlaceId;

    /// <summary>
    /// When true, CacheInterstitial shows the interstitial as soon as it is cached. LoadFail and
    /// CacheInterstitial reset it to false.
    /// </summary>
    bool isCachePlay =false;

	public UnityAdsConnector ()
	{
	}

    public override void init(ADSSet adsInfoSet,GameObject gameobject)
    {
        // Passed with every event so listeners can tell which network raised it.
        type = StarADSType.Type_UnityAds;
        // Read through reflection, so the settings object must have a public AccountId field;
        // GetField returns null otherwise, and the chained call throws.
        AccountId = (string)adsInfoSet.GetType().GetField("AccountId").GetValue(adsInfoSet);
        Debug.Log("AccountId:" + AccountId);
        // On unsupported platforms, init only logs, and later IsReady and Show calls go to an
        // uninitialized SDK.
        if (Advertisement.isSupported)
        {
            if (Advertisement.isInitialized)
            {
                // Initialize the Ads service only if it is not initialized already:
                Debug.Log("Unity Ads is already initialized.");
            }
            else
            {
                Advertisement.Initialize(AccountId);
                Debug.Log("IsReady:"+Advertisement.IsReady("video"));
            }
        }
        else
        {
            Debug.Log("Unity Ads is not supported on the current runtime platform.");
        }
       
    }

    public override bool isReadyInterstitial()
    {
       return Advertisement.IsReady("video");
    }
    public override bool isReadyRewardedVideo()
    {
        return Advertisement.IsReady("rewardedVideo");
    }
    public override  void cacheInterstitial()
    {
        if (Advertisement.IsReady("video"))
        {
            return;
        }
    }

    public override void showInterstitial()
    {
        Debug.Log("UnityAdsConnector:showInterstitial");
        var options = new ShowOptions();

        // A skipped ad counts as displayed, the same as a finished one. A failed ad raises only
        // the failure event, with no close event.
        options.resultCallback = result =>
        {
            Debug.Log("UnityAdsConnector:resultCallback:" + result);
            switch (result)
            {
                case ShowResult.Finished:
                    DisplayInterstitialSuccess();
                    Close();
                    break;
                case ShowResult.Skipped:
                    DisplayInterstitialSuccess();
                    Close();
                    break;
                case ShowResult.Failed:
                    LoadFail();
                    break;
            }
        
        };

       
        // Placement "video" must match the id checked in isReadyInterstitial.
        Advertisement.Show("video", options);
    }


    public override void cacheRewardedVideo()
    {
        if (Advertisement.IsReady("rewardedVideo"))
        {
            return;
        }
    }

    public override void showRewardedVideo()
    {
        var options = new ShowOptions();

        // Rewarded ads use the same outcome mapping as interstitials, so listeners must use
        // didDisplayRewardedVideo, not this result, to grant rewards.
        options.resultCallback = result =>
        {
            switch (result)
            {
                case ShowResult.Finished:
                    DisplayRewardVideoSuccess();
                    Close();
                    break;
                case ShowResult.Skipped:
                    DisplayRewardVideoSuccess();
                    Close();
                    break;
                case ShowResult.Failed:
                    LoadFail();
                    break;
            }
        };
        Advertisement.Show("rewardedVideo", options);
    }

    void LoadFail()
    {
        Debug.Log("LoadFail");
        // The failure event carries an empty error string, because the SDK result gives no reason.
        sendFailToLoadInPlayEvent(string.Empty);
        isCachePlay = false;
    }

    void CacheInterstitial()
    {
        Debug.Log("CacheInterstitial: ");
        sendCacheInterstitialEvent();
        // Clearing the flag after the check means a pending auto-show fires at most once per cache
        // event.
        if (isCachePlay)
        {
            showInterstitial();
        }
        isCachePlay = false;
    }

    void Close()
    {
        Debug.Log("Close: ");
        sendClose();
    }


    void DisplayInterstitialSuccess()
    {
        Debug.Log("DisplaySuccess: ");
        sendDisplayInterstitial();
    }
    void DisplayRewardVideoSuccess()
    {
        Debug.Log("DisplaySuccess: ");
        sendDisplayRewardedVideo();
    }


}
}
