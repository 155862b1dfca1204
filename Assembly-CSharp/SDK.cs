/*
 * Passes initialization, product loading and purchase requests to native functions linked into the
 * iOS player. Each request carries a GameObject name and callback method names, so the native side
 * can report results back by name. On Android and other platforms the public wrappers return
 * without doing anything.
 */
using System.Runtime.InteropServices;
using UnityEngine;

public class SDK
{
	[DllImport ("__Internal")]
	private static extern int SDK_Init(string gameObject, string extraInfo, string success, string fail);
	
	[DllImport ("__Internal")]
	private static extern void SDK_LoadProducts(string gameObject, string success, string fail);

	[DllImport ("__Internal")]
	private static extern void SDK_Purchase(string productIdentifier, string extraData, string gameObject, string success, string fail, string cancel, string progress);
	
	/// <summary>
	/// All string arguments are handed through unchanged, and the int result of the native init
	/// call is discarded.
	/// </summary>
	public static void Init(string gameObject, string extraInfo, string success, string fail)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			SDK_Init(gameObject, extraInfo, success, fail);
		} 
		else if(Application.platform == RuntimePlatform.Android)
		{
		}
	}
	
	public static void Login()
	{
		if(Application.platform == RuntimePlatform.Android)
		{
		}
	}
	
	public static void LoadProducts(string gameObject, string success, string fail)
	{
		if(Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			SDK_LoadProducts(gameObject, success, fail);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}

	public static void Purchase(string productIdentifier, string extraData, string gameObject, string success, string fail, string cancel, string progress)
    {
		if(Application.platform == RuntimePlatform.IPhonePlayer) 
		{
			SDK_Purchase(productIdentifier, extraData, gameObject, success, fail, cancel, progress);
		}
		else if(Application.platform == RuntimePlatform.Android)
		{
			return;
		}
	}
}
