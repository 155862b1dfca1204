/*
 * String names of the supported ad networks, used as connector type tags and as ADSInfoSet field
 * names.
 */
using UnityEngine;



namespace com.xl.starads
{
public class StarADSType {

    public const string Type_Chartboost = "Chartboost";
    public const string Type_GoogleMobile = "GoogleMobile";
    public const string Type_UnityAds = "UnityAds";
    public const string Type_InMobi = "InMobi";



 }
}
