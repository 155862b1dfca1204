/*
 * Fetches a URL with Unity's WWW inside a coroutine and hands the response text to one stored
 * callback, or an empty string on error or timeout. CallServer starts CallServer2 on the
 * MonoBehaviour passed in, so the coroutine runs on that object. Count is static and shared by all
 * instances, tracking requests in flight.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace com.pelsalio.starsdk
{
	/// <summary>
	/// 响应服务器消息
	/// </summary>
	public class Responder : MonoBehaviour
	{
		/// <summary>
		/// whether connect service
		/// </summary>
		[HideInInspector]
		public bool IsConnect;
		
		public Action<string> OnCallOver;
		public static int OutTime = 20;
		
		public static int Count;
		public static int tsig;
		private bool isReceived;
		
		/// <summary>
		/// 是否显示 请求URL 返回串
		/// </summary>
		protected bool IsShowArguments = true;
		
		/// <summary>
		/// 连接支付平台
		/// </summary>
		public void CallServer(MonoBehaviour go, string url, Action<string> _OnCallOver)
		{
			// The callback is stored on the instance, not per request, so overlapping requests
			// through one Responder both report to the callback set most recently.
			OnCallOver = _OnCallOver;
			go.StartCoroutine(CallServer2(url));
		}

		/// <summary>
		/// 连
		/// </summary>
		public IEnumerator CallServer2(string url)
		{
			WWW www = new WWW(url);
			Count++;
			float SendTime = Time.time;  
			isReceived = true;
			while (!www.isDone)
			{
				// Example: a request sent at Time.time 3.0 with OutTime 20 stops waiting at 23.0
				// and counts as failed. Time.time is scaled time, so a timeScale of 0 stops this
				// clock.
				if (Time.time >= SendTime + OutTime) //超过20秒现实超时
				{
					isReceived = false;
					break;
				}
				yield return null;
			}
			Debug.Log("OK");

			// isDone can be false here only after the timeout break.
			if (www.error != null || (!www.isDone))
			{
				isReceived = false;
			}

			Debug.Log("-- WWW : " + (www.isDone ? www.text : string.Empty));
			if(isReceived)
			{
				HandleData(www.text);
			}
			else
			{
				// Both failure and timeout reach the callback as string.Empty, which the
				// wwwwCallBack methods turn into a network error.
				CallOver();
			}
			Count--;
			www.Dispose();
			www = null;
			yield break;
		}

		/// <summary>
		/// 处理信息
		/// </summary>
		/// <param name="resultStr">返回值串</param>
		public void HandleData(string resultStr)
		{
			if(OnCallOver != null)
			{
				OnCallOver(resultStr);
			}
		}

		/// <summary>
		/// 内部调用action
		/// </summary>
		protected virtual void CallOver()
		{
			if(OnCallOver != null)
			{
				OnCallOver(string.Empty);
			}
		}

		/// <summary>
		/// 自我销毁
		/// </summary>
		public virtual void Close()
		{
			UnityEngine.Object.Destroy(this);
		}
	}
}
