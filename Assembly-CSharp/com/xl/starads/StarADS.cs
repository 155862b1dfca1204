/*
 * Persistent host object that builds ad network connectors by name, using reflection to pick the
 * class and its settings.
 */
using UnityEngine;

using System;

namespace com.xl.starads {
public class StarADS : MonoBehaviour {

        public ADSInfoSet adsInfoSet;

       void Awake()
       {
            DontDestroyOnLoad(gameObject);
        }

     
        /// <summary>
        /// For example, type "UnityAds" adds a com.xl.starads.UnityAdsConnector component, reads
        /// adsInfoSet.UnityAds, and passes it to that connector's init.
        /// </summary>
        public StarADSConnector Create(string type) {

            string connectorClass = "com.xl.starads." + type + "Connector";
            Type targetClass = Type.GetType(connectorClass);
            StarADSConnector connector = (StarADSConnector)gameObject.AddComponent(targetClass);
          
            // Throws if ADSInfoSet has no public field named exactly like type, or if that field's
            // value is not an ADSSet.
            ADSSet adsSet = (ADSSet)adsInfoSet.GetType().GetField(type).GetValue(adsInfoSet);

            System.Reflection.MethodInfo methodInfo = targetClass.GetMethod("init");
            methodInfo.Invoke(connector, new object [] { adsSet,gameObject});

            return connector;
        }
	
	
}
}
