/*
 * Base component for ad network connectors, with default methods that report nothing ready and do
 * nothing. Subclasses override the cache, show and readiness methods. They report results through
 * the send methods, which raise static events tagged with the connector's type string. Because the
 * events are static, one subscription receives events from every connector, and the type argument
 * tells them apart.
 */
using UnityEngine;

using System;
namespace com.xl.starads
{
	public class StarADSConnector : MonoBehaviour {
        
        protected ADSSet adsInfoSet;
        protected GameObject gameobject;
        /// <summary>
        /// Only subclasses assign this, in their init overrides; events raised before that carry
        /// null.
        /// </summary>
        protected string type;
        /// <summary>
        /// Arguments are the network type and an error text.
        /// </summary>
        public  static event Action<string,string> didFailToLoadInPlay = null;
        public  static event Action<string> didCacheInterstitial = null;
        public  static event Action<string> didCacheRewardedVideo = null;
         public  static event Action<string> didDisplayInterstitial = null;
       public  static event Action<string> didDisplayRewardedVideo = null;
       public  static event Action<string> didClose = null;

        /// <summary>
        /// Called through reflection by StarADS.Create right after the component is added, so
        /// overrides must keep this exact signature.
        /// </summary>
        public virtual void init(ADSSet adsInfoSet, GameObject gameobject)
        {
            this.adsInfoSet = adsInfoSet;
            this.gameobject = gameobject;
        }

        /// <summary>
        /// The base always reports not ready, so a network without an override can never be shown.
        /// </summary>
        public virtual bool isReadyInterstitial()
        {
            return false;
        }
        public virtual bool isReadyRewardedVideo()
        {
            return false;
        }
        public virtual void cacheInterstitial()
        {
        }

        public virtual void showInterstitial ()
		{

		}

        public virtual void cacheRewardedVideo()
        {
        }

		public virtual void showRewardedVideo ()
		{
				
        }
        /// <summary>
        /// Each send method checks for subscribers first, so raising an event with no listeners
        /// does nothing.
        /// </summary>
        public void sendFailToLoadInPlayEvent(string error="")
        {
            if(didFailToLoadInPlay != null)
        	{
				didFailToLoadInPlay (type,error);
			}
		}

        public void sendCacheInterstitialEvent()
        {
            if (didCacheInterstitial != null)
            {
                didCacheInterstitial(type);
            }
        }

        public void sendCacheRewardedVideoEvent()
        {
            if (didCacheRewardedVideo != null)
            {
                didCacheRewardedVideo(type);
            }
        }
        public void sendDisplayInterstitial()
        {
            if (didDisplayInterstitial != null)
            {
                didDisplayInterstitial(type);
            }
        }

        public void sendDisplayRewardedVideo()
        {
            if (didDisplayRewardedVideo != null)
            {
                didDisplayRewardedVideo(type);
            }
        }
       
        public void sendClose()
        {
            if (didClose != null)
            {
                didClose(type);
            }
        }
	}
}
