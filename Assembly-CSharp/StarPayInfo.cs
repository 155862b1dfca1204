/*
 * Holds one purchase order. SDKConnector.StarSDKPay serializes the whole object with LitJson, so
 * every public field name becomes a key in the JSON sent to the native pay call.
 */
using UnityEngine;

public class StarPayInfo {
    public string cporderid;
    public string price;
    public string fpid;
    public string openid;
    public string productName;
    public string productInfo;
    public string paytype;
    public string userId;
    public string userName;
    public string userLv;
    public string userVipLv;
    public string userPartyName;
    public string userSpar;
    public string userServerId = "0";//- IOS支付时使用默认值
    public string userServerName = string.Empty;//- IOS支付时使用默认值
    public string extra = string.Empty;//- IOS支付时使用默认值
    public string sparName = "钻石";

	public StarPayInfo ()
	{
	}
}
