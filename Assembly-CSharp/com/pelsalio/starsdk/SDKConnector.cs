/*
 * Bridges the game to a native Android class through AndroidJavaClass, and to a server login check
 * over HTTP. Methods such as StarSDKInit, StarSDKLogin and StarSDKPay store a game callback method
 * name and then call a static Java method. The private StarSDK*CallBack methods are reached by
 * name through Unity messages; they parse the JSON result, update shared state (acid, platform
 * type, openid, sessionkey) and send a trimmed JSON to the stored method name. StarSDKInit must
 * run first, because its reply sets ACId, which IsSDK tests, and creates SDK_33RPG for account
 * login against serverURL when the SDK does not show its own login.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;
using LitJson;

namespace com.pelsalio.starsdk
{
	public class SDKConnector : MonoBehaviour
	{
		public bool isSandbox = false;
		public static string serverURL = "http://203.0.113.10/auth/amfphp/Services/Star.php";
		public static string openid = string.Empty;
		public static string sessionkey = string.Empty;
		[DllImport ("__Internal")]
		private static extern void U3dInit(string jsondata);
		[DllImport ("__Internal")]
		private static extern void U3dLogin();
		[DllImport ("__Internal")]
		private static extern void U3dLogout();
		[DllImport ("__Internal")]
		private static extern void U3dShowFloatView();
		[DllImport ("__Internal")]
		private static extern void U3dHideFloatView();
		[DllImport ("__Internal")]
		private static extern void U3dPay(string jsondata,bool showMutiPay);
		[DllImport ("__Internal")]
		private static extern string U3dGetMeta(string filename,string key);
		
		/// <summary>
		/// Every reply is sent to this component's own GameObject, so each callback name passed in
		/// must be a method on a component of this same object.
		/// </summary>
		private GameObject TestObj{
			get{
				return transform.gameObject;
			}
		}
		private static AndroidJavaClass _ajc;
		/// <summary>
		/// The Java class is looked up lazily. If loading throws AndroidJavaException, the
		/// exception is swallowed and null is returned, and the lookup is tried again on the next
		/// access.
		/// </summary>
		private static AndroidJavaClass ajc{
			get{
				try{
				if(_ajc == null)
				{
					_ajc = new AndroidJavaClass("com.xl.lrbattle.StarSDKUtil");
				}
				}
				catch(AndroidJavaException){}
				return _ajc;
			}
		}
		
		public void StarSDKInit (string initCallBack,string logoutCallBack,string doExitCallBack)
		{
			Debug.Log("StarSDKInit:"+initCallBack);
			this.initCallBack = initCallBack;
			this.logoutCallBack = logoutCallBack;
			this.doExitCallBack = doExitCallBack;
			// The init JSON names this GameObject as ObserverGameObject and includes the sandbox
			// flag and server URL.
			Hashtable info = new Hashtable();
			info.Add("ObserverGameObject",TestObj.name);
			info.Add("sandbox",isSandbox);
			info.Add("serverURL",serverURL);
			if(ajc != null)
				ajc.CallStatic("init",new string[]{JsonMapper.ToJson(info)});
			else
			{
				// Without the Java class, a success code goes straight to StarSDKInitCallBack.
				// Init then completes with ACId still "1", so IsSDK is false, and with
				// IsShowSDKLogin false, so SDK_33RPG is created for account login.
				JsonData jd = new JsonData();
				jd["code"] = "0";
				
				TestObj.SendMessage("StarSDKInitCallBack",jd.ToJson(),SendMessageOptions.RequireReceiver);
			}
		}
		private bool _isShowSDKLogin;
		public bool IsShowSDKLogin
		{
			get{
				return _isShowSDKLogin;
			}
		}
		public void StarSDKGetSkuDetail (string skuDetailCallBack)
		{
			Debug.Log("getSkuDetails:"+skuDetailCallBack);
			this.skuDetailCallBack = skuDetailCallBack;
			// skuDetailCallBack is stored even when IsSDK is false, but in that case no details
			// request is sent.
			if(!IsSDK) return;
			ajc.CallStatic("getSkuDetails");
		}

		private List<StarSkuDetail> _details;
		public List<StarSkuDetail> Details
		{
			get{return _details;}
		}
		
		public void StarSDKLogin (string loginCallBack)
		{
			// Runs only when init reported isShowSDKLogin as true; in the other case StarLogin
			// logs in through SDK_33RPG.
			if(!IsShowSDKLogin)return;
			Debug.Log("StarSDKLogin:"+loginCallBack);
			this.loginCallBack = loginCallBack;
			ajc.CallStatic("login");
		}
		internal SDK_33RPG sdk_33rpg;
		public void StarLogin (string userNameStr,string passwordStr,string loginCallBack)
		{
			// sdk_33rpg exists only after a successful init that did not enable SDK login. Its
			// result returns through StarSDKLoginCallBack, which then runs VerifyLogin.
			if(IsShowSDKLogin)return;
			Debug.Log("StarLogin:"+loginCallBack);
			this.loginCallBack = loginCallBack;
			sdk_33rpg.login(userNameStr,passwordStr);
		}

		public void StarSDKLogout (string logoutCallBack)
		{
			this.logoutCallBack = logoutCallBack;
			if(!IsSDK)
			{
				// Without the SDK, logout succeeds locally: the success JSON goes directly to
				// StarSDKLogoutCallBack, which clears openid and sessionkey and notifies the game.
				JsonData jd = new JsonData();
				jd["code"] = "0";
				StarSDKLogoutCallBack(jd.ToJson());
				return;
			}
			ajc.CallStatic("logout");
		}

		private StarPayInfo payInfo;
		internal string initCallBack;
		internal string loginCallBack;
		internal string logoutCallBack;
		internal string payCallBack;
		internal string payCancelCallBack;
		internal string doExitCallBack;
		/// <summary>
		/// The pay request is the JSON of every StarPayInfo field; showMutiPay is not passed to the
		/// Java call. Without the SDK the method returns and no pay reply follows.
		/// </summary>
		public void StarSDKPay (StarPayInfo info,string payCallBack,string payCancelCallBack,bool showMutiPay=false){
			payInfo = info;
			this.payCallBack = payCallBack;
			this.payCancelCallBack = payCancelCallBack;
			if(!IsSDK)
			{
				return;
			}
			ajc.CallStatic("pay",JsonMapper.ToJson(info));
			
		}
		public void StarSDKShowFloatView ()
		{
            if (!IsSDK)
			{
				return;
			}
			ajc.CallStatic("showFloatView");
		}
		
		public void StarSDKHideFloatView ()
		{
			if(!IsSDK)
			{
				return;
			}
			ajc.CallStatic("hideFloatView");
		}
		
		public void StarSDKSubmitExtendData(StarExtendDataInfo info){
			if(!IsSDK)
			{
				return;
			}
			ajc.CallStatic("submitExtendData",JsonMapper.ToJson(info));
		}
		
		public static string GetMeta(string key)
		{
			return ajc.CallStatic<string>("getMeta",key);
		}
		
		/// <summary>
		/// ACId "1" means no SDK: IsSDK stays false until init's reply supplies a different acid,
		/// for example "5".
		/// </summary>
		private string ACId = "1";
		public bool IsSDK
		{
			get{
				return !ACId.Equals("1");
			}
		}
		public string ACID{
			get{
				return ACId;
			}
		}
		private string curPT = string.Empty;
		public string PT{
			get{
				return curPT;
			}
		}
		
		Responder rep = new Responder();

		void Awake ()
		{
			Debug.Log(transform.name);
		}
		
		
		void StarSDKInitCallBack (string result)
		{
			Debug.Log("==============="+"StarSDKInitCallBack"+"================"+result);
			JsonData msg = JsonMapper.ToObject(result);
			JsonData jd = new JsonData();
			// code is compared as a string, so a numeric 0 in the JSON also matches, because its
			// ToString gives "0".
			string code = msg["code"].ToString();
			if(code == "0")
			{
				if(msg.Contains("acid"))
					ACId = msg["acid"].ToString();
				if(msg.Contains("isShowSDKLogin"))
					_isShowSDKLogin = (bool)msg["isShowSDKLogin"];
				if(msg.Contains("platformType"))
					curPT = msg["platformType"].ToString();
				if(!IsShowSDKLogin)
				{
					sdk_33rpg = new SDK_33RPG(TestObj);
				}
			}	
			else
			{
				if(msg.Contains("msg"))
				{
					jd["msg"] = msg["msg"];
				}
			}
			// The game receives only code, plus msg on failure; acid and platform type are read
			// afterwards through ACID and PT.
			jd["code"] = code;
			TestObj.SendMessage(initCallBack,jd.ToJson(),SendMessageOptions.RequireReceiver);
		}
		
		void StarSDKLoginCallBack (string result)
		{
			Debug.Log("==============="+"StarSDKLoginCallBack"+"================"+result);
			JsonData msg = JsonMapper.ToObject(result);
			JsonData jd = new JsonData();
			string code = msg["code"].ToString();
			if(code == "0")
			{
				// On success the game is not told yet. uid and sessionkey go to the static fields,
				// the float view is shown, and VerifyLogin checks them with the server; the game
				// hears the result from VerifyLogin_t.
				jd["uid"] = msg["uid"].ToString();
				jd["sessionkey"] = msg["sessionkey"].ToString();
				openid = msg["uid"].ToString();
				sessionkey = msg["sessionkey"].ToString();
				StarSDKShowFloatView();
			}	
			else
			{
				if(msg.Contains("msg"))
				{
					jd["msg"] = msg["msg"];
				}
				jd["code"] = code;
				TestObj.SendMessage(loginCallBack,jd.ToJson(),SendMessageOptions.RequireReceiver);
				return;
			}
			VerifyLogin();
		}
		void StarSDKLogoutCallBack (string result)
		{
			Debug.Log("==============="+"StarSDKLogoutCallBack"+"================"+result);
			JsonData msg = JsonMapper.ToObject(result);
			JsonData jd = new JsonData();
			string code = msg["code"].ToString();
			// Success clears the session values that VerifyLogin would send and hides the float
			// view; failure forwards msg.
			if(code == "0")
			{
				openid = string.Empty;
				sessionkey = string.Empty;
				StarSDKHideFloatView();
			}else{
				if(msg.Contains("msg"))
				{
					jd["msg"] = msg["msg"];
				}
			}
			jd["code"] = code;
			TestObj.SendMessage(logoutCallBack,jd.ToJson(),SendMessageOptions.RequireReceiver);
		}
		//payCallBack: {code:"0/-1",msg:"错误信息或成功提示"}
		void StarSDKPayCallBack (string result)
		{
			Debug.Log("==============="+"StarSDKPayCallBack"+"================"+result);
			JsonData msg = JsonMapper.ToObject(result);
			JsonData jd = new JsonData();
			string code = msg["code"].ToString();
			// Only code, plus msg on failure, is relayed to the game's pay callback.
			if(code != "0")
			{
				if(msg.Contains("msg"))
				{
					jd["msg"] = msg["msg"];
				}
			}
			jd["code"] = code;
			TestObj.SendMessage(payCallBack,jd.ToJson(),SendMessageOptions.RequireReceiver);
		}
		
		//payCancelCallBack:{code="0"}
		void StarSDKPayCancelCallBack (string result){
			Debug.Log("==============="+"StarSDKPayCancelCallBack"+"================"+result);
			JsonData jd = new JsonData();
			// Cancel always relays code "0", whatever result contains.
			jd["code"] = "0";
			TestObj.SendMessage(payCancelCallBack,jd.ToJson(),SendMessageOptions.RequireReceiver);
		}
		void StarSDKDoExitCallBack (string result){
			Debug.Log("==============="+"StarSDKDoExitCallBack"+"================"+result);
			// The exit callback receives an empty string, not JSON.
			TestObj.SendMessage(doExitCallBack,string.Empty,SendMessageOptions.RequireReceiver);
		}
		
		string skuDetailCallBack;
		void StarSDKSkuDetailsCallBack(string result){
			Debug.Log("==============="+"StarSDKSkuDetailsCallBack"+"================"+result);
			JsonData msg = JsonMapper.ToObject(result);
			// details is turned into text and parsed again as an array. If the key is missing,
			// _details keeps its earlier list, and the game is still notified with an empty
			// string.
			if(msg.Contains("details"))
			{
				if(msg["details"] != null)
				{
					JsonData j = JsonMapper.ToObject(msg["details"].ToString());
					// Each reply that contains details replaces the whole list, so entries never
					// accumulate across replies.
					_details = new List<StarSkuDetail>();
					for(int i=0;i<j.Count;i++)
					{
						_details.Add(new StarSkuDetail().setData(j[i]));
						Debug.Log("==============="+"StarSDKSkuDetailsCallBack"+"======details=========="+_details[i].fpid);
					}
				}
			}
			TestObj.SendMessage(skuDetailCallBack,string.Empty,SendMessageOptions.RequireReceiver);
		}
		
		string apiName;
		//验证登录
		public void VerifyLogin ()
		{
			apiName = "Verify";
			// Example: ACId "5", openid "u1" and sessionkey "k" produce
			// serverURL?api=SDK.login&AC_ID=5&openid=u1&sessionkey=k. These values are not
			// URL-escaped.
			string url = serverURL+"?api=SDK.login&AC_ID="+ACId+"&openid="+openid + "&sessionkey="+ sessionkey;
			Debug.Log("Verify AC_ID:"+ACId);
			rep.CallServer(this,url,wwwwCallBack);
		}
		public void VerifyLogin_t (JsonData jsondata)
		{
			JsonData data = new JsonData();
			// Failure means an err key, or a code of "-1"; the (string) cast requires code to be a
			// JSON string. On success, the openid and sessionkey returned by the server replace
			// the ones from the SDK.
			if(jsondata.Contains("err") || (jsondata.Contains("code") && (string)(jsondata["code"]) == "-1"))
			{
				data["code"] = "-1";
	            data["msg"] = "VerifyLogin is error";
				TestObj.SendMessage(loginCallBack,data.ToJson(),SendMessageOptions.RequireReceiver);
			}
			else
			{
				openid = jsondata["openid"].ToString();
				sessionkey = jsondata["sessionkey"].ToString();
				data["uid"] = jsondata["openid"].ToString();
				data["sessionkey"] = jsondata["sessionkey"].ToString();
				data["code"] = "0";
				TestObj.SendMessage(loginCallBack,data.ToJson(),SendMessageOptions.RequireReceiver);
			}
		}

		public void wwwwCallBack (string re)
		{
			JsonData jsondata = new JsonData();
			// An empty reply, which is what Responder gives on error or timeout, becomes code "-1"
			// with a network message. Text that cannot be parsed becomes code "-1" with a format
			// message. Both cases take VerifyLogin_t's failure branch.
			if (re == null || re == string.Empty) {
				jsondata["code"] = "-1";
				jsondata["msg"] = "请检测网络后再试";
			} 
			else
			{
				try {
					jsondata = JsonMapper.ToObject (re);
				} catch (Exception) {
					jsondata["code"] = "-1";
					jsondata["msg"] = "数据格式出错";
				}
			}
			// apiName is "Verify" only after VerifyLogin has run; otherwise the reply is dropped.
			if (apiName == "Verify") {
				VerifyLogin_t (jsondata);
			}
		}
		
	}
	/// <summary>
	/// Keeps the state of the last account request (apiName, credentials, email, callback) so
	/// wwwwCallBack can repeat it. Because all requests share one Responder and these fields, a new
	/// request overwrites the state of one still pending.
	/// </summary>
	public class SDK_33RPG
	{
		/// <summary>
		/// 服务器地址
		/// </summary>
		protected string host = SDKConnector.serverURL;
		Responder rep = new Responder();
		string apiName = string.Empty;
		private GameObject TestObj;
		private SDKConnector sdkconnect;
		public SDK_33RPG (GameObject TestObj){
			this.TestObj = TestObj;
			// Responder coroutines are started on this SDKConnector, so the GameObject passed in
			// must carry one.
			this.sdkconnect = TestObj.GetComponent<SDKConnector>();
		}

		private int tryingTimes = 0;
		private string userNameStr;
		private string passwordStr;
		private string emailStr;
		private Action<JsonData> callBack;
		//登陆
		public void login (string userNameStr,string passwordStr)
		{
			this.userNameStr = userNameStr;
			this.passwordStr = passwordStr;
			// Login results go through login_t, which reports to StarSDKLoginCallBack on the
			// connector's GameObject rather than to a game callback.
			this.callBack = login_t;
			apiName = "Login";
			//userName: 用户登录名,password: 用户登录密码
			string url = host+"?api=User.login&username="+WWW.EscapeURL(userNameStr)+"&password="+WWW.EscapeURL(passwordStr);
			Debug.Log("SDK_33RPG login:"+userNameStr);
			rep.CallServer(sdkconnect,url,wwwwCallBack);
		}
		
		//登陆返回
		public void login_t (JsonData data)
		{
			JsonData jsondata = new JsonData();
			// A reply counts as success only when it has neither err nor code, so the code "-1"
			// errors made by wwwwCallBack also land here. msg is taken from err when that key is
			// present, and from msg otherwise.
			if(data.Contains("err") || data.Contains("code"))
			{
				jsondata["code"] = "-1";
				jsondata["msg"] = (data.Contains("err") ? data["err"] : data["msg"]).ToString();
				TestObj.SendMessage("StarSDKLoginCallBack",jsondata.ToJson(),SendMessageOptions.RequireReceiver);
			}
			else
			{
				///Start_记录最近登录信息
				PlayerPrefs.SetString("userNameLogin",userNameStr);
				// The user name is kept across restarts in PlayerPrefs, and any stored password
				// entry is removed.
				PlayerPrefs.DeleteKey("passwordLogin");
				Debug.Log("userNameLogin:"+userNameStr);
				///End_记录最近登录信息

				jsondata["uid"] = data["uid"];
				jsondata["sessionkey"] = data["sessionkey"];
				jsondata["code"] = "0";

				TestObj.SendMessage("StarSDKLoginCallBack",jsondata.ToJson(),SendMessageOptions.RequireReceiver);
			}
		}

		//注册
		public JsonData Register(string userName,string pass,string email,Action<JsonData> _callback)
		{
			userNameStr = userName;
			passwordStr =pass;
			emailStr = email;
			callBack = _callback;
			apiName = "Register";
			//userName: 用户登录名, password: 用户登录密码，email 邮箱
			string url = host+"?api=User.register&username="+WWW.EscapeURL(userName)+"&password="+WWW.EscapeURL(pass)+"&email="+WWW.EscapeURL(email);
			rep.CallServer(sdkconnect,url,wwwwCallBack);
			// Always returns null; the result arrives only through _callback.
			return null;
		}
		
		//添加邮箱
		public JsonData AddEmail(string userName,string pass,string email,Action<JsonData> _callback)
		{
			userNameStr = userName;
			passwordStr = pass;
			emailStr = email;
			callBack = _callback;
			apiName = "AddEmail";
			//userName: 用户登录名?, password: 用户登录密码?，email 邮箱
			string url = host+"?api=User.boundEmail&username="+WWW.EscapeURL(userName)+"&password="+WWW.EscapeURL(pass)+"&email="+WWW.EscapeURL(email);
			rep.CallServer(sdkconnect,url,wwwwCallBack);
			return null;
		}

		public void wwwwCallBack (string re)
		{
			bool b = false;
			Debug.Log("wwwwCallBack:"+re);
			JsonData jsondata;
			if (re == null || re == string.Empty) {
				jsondata = new JsonData();
				jsondata["code"] = "-1";
				jsondata["msg"] = "请检测网络后再试";
				b = true;
			} 
			else
			{
				try {
					jsondata = JsonMapper.ToObject (re);
				} catch (Exception) {
					jsondata = new JsonData();
					jsondata["code"] = "-1";
					jsondata["msg"] = "数据格式出错";
					b = true;
				}
			}
			// Only empty or unparsable replies trigger a retry. tryingTimes goes 0, 1, 2, 3, so a
			// request gets up to three retries (four attempts) before the error JSON is passed on.
			if (b && tryingTimes < 3) {
				tryingTimes++;
				Debug.Log ("ISDK.Register retry:" + tryingTimes);
				if (apiName == "Login") {
					login (userNameStr, passwordStr);
				}else if (apiName == "Register") {
					Register (userNameStr, passwordStr,emailStr,callBack);
				}else if (apiName == "AddEmail") {
					AddEmail (userNameStr, passwordStr,emailStr,callBack);
				}
				return;
			}
			// Any reply that reaches the callback resets the counter, so the next request starts
			// with all its retries.
			tryingTimes = 0;
			if (callBack != null) {
				callBack (jsondata);
			}
		}

		public void destory ()
		{
		}
	}
}
