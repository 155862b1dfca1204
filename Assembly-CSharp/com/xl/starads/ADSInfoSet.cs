/*
 * Serializable ad network settings, holding one settings object per supported network. Each
 * per-network class carries placeholder identifiers until real ones are set. StarADS.Create reads
 * these objects by field name through reflection, and the connector for that network unpacks the
 * values.
 */
using System;
namespace com.xl.starads
{
    [Serializable]
    public class ADSInfoSet
    {

        /// <summary>
        /// Field names here must match the network type strings exactly, because StarADS.Create
        /// looks them up with GetField(type).
        /// </summary>
        public ChartboostSet Chartboost;
        public GoogleMobileSet GoogleMobile;
        public UnityAdsSet UnityAds;
        public InMobiSet InMobi;

    }

    public class ADSSet
    {
    }
    [Serializable]
    public class ChartboostSet : ADSSet
    {
		/// <summary>
		/// Same value as StarADSType.Type_Chartboost and the matching field name in ADSInfoSet.
		/// </summary>
		public const string type = "Chartboost";
        public string AppId = "YOUR_CHARTBOOST_APP_ID";
        public string Signature = "YOUR_CHARTBOOST_APP_SIGNATURE";
    }
	[Serializable]
	public class GoogleMobileSet : ADSSet {
		public const string type = "GoogleMobile";
		public string InterstitialAd=  "YOUR_ADMOB_INTERSTITIAL_AD_UNIT_ID";
		public string RewardVideoAd=  "YOUR_ADMOB_REWARDED_VIDEO_AD_UNIT_ID";
	}

    [Serializable]
    public class UnityAdsSet : ADSSet
    {
        public const string type = "UnityAds";
        public string AccountId = "YOUR_UNITY_ADS_GAME_ID";
    }

    [Serializable]
    public class InMobiSet : ADSSet
    {
       public const string type = "InMobi";
        public string AccountId = "YOUR_INMOBI_ACCOUNT_ID";
		public string InterstitialAd=  "YOUR_INMOBI_INTERSTITIAL_AD_ID";
		/// <summary>
		/// Numeric placement ids start at 0 until configured, unlike the string ids, which start
		/// with placeholder text.
		/// </summary>
		public long InterstitialPlaceId=  0L;
		public string RewardVideoAd=  "YOUR_INMOBI_REWARDED_VIDEO_AD_ID";
		public long RewardVideoPlaceId=  0L;
    }
}
