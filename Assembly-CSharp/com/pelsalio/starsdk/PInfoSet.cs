/*
 * Groups per-channel configuration objects for Unity serialization: PInfoSet holds one field per
 * channel class, and each channel class derives from the empty PInfo base. Every channel class has
 * a const type identifier and a channelId string. Most also hold placeholder keys or ids, while a
 * few hold a note saying their settings live in a native config file instead. Because the classes
 * are marked Serializable, their public instance fields can be stored and edited by Unity; the
 * const type fields are not serialized.
 */
using UnityEngine;
using com.pelsalio.starsdk;

namespace com.pelsalio.starsdk
{
	/// <summary>
	/// Fields start as null when PInfoSet is built with new. Field names do not always equal the
	/// type constants: for example, the Dl settings are stored in dangle and the Xiaomi settings in
	/// mi.
	/// </summary>
	[System.Serializable]
	public class PInfoSet
	{
    public Anzhi anzhi;
    public Baidu baidu;
    public M4399 m4399;
    public Qihoo qihoo;
    public Xiaomi mi;
    public UC uc;
    public Google google;
    public Tencent tencent;
    public Jimu jimu;
    public Wandoujia wandoujia;
    public Mumayi mumayi;
    public Huawei huawei;
    public Dl dangle;
    public Haima haima;
    public Guopan guopan;
	}
	
	/// <summary>
	/// PInfo has no members; it only gives the channel classes a common base type.
	/// </summary>
	public class PInfo{
		public PInfo(){
		}
	}
	
	/// <summary>
	/// 谷歌（sdk 在游戏工程配置中添加）
	/// </summary>
	[System.Serializable]
	public class Google:PInfo{
		/// <summary>
		/// Because type is const, it belongs to the class and is read through the class name;
		/// channelId is an instance field, so its value can differ per object.
		/// </summary>
		public const string type = "google";//平台标识
		public string channelId = "6";//平台编号
		

		public Google(){
		}


	}
    [System.Serializable]
    public class Anzhi : PInfo
    {
        public const string type = "anzhi";//平台标识
        public string channelId = "206";//平台编号
        /// <summary>
        /// The YOUR_ values are placeholders that are meant to be replaced with the channel's real
        /// values.
        /// </summary>
        public string AppKey = "YOUR_ANZHI_APP_KEY";
        public string AppSecret = "YOUR_ANZHI_APP_SECRET";


        public Anzhi()
        {
        }


    }
    [System.Serializable]
    public class Baidu : PInfo
    {
        public const string type = "baidu";//平台标识
        public string channelId = "203";//平台编号
        public string AppId = "YOUR_BAIDU_APP_ID";
        public string AppKey = "YOUR_BAIDU_APP_KEY";
        public Baidu()
        {
        }
    }
    [System.Serializable]
    public class M4399 : PInfo
    {
        public const string type = "m4399";//平台标识
        public string channelId = "215";//平台编号
        public string AppKey = "YOUR_M4399_APP_KEY";


        public M4399()
        {
        }

    }
    [System.Serializable]
    public class Qihoo : PInfo
    {
        public const string type = "qihoo";//平台标识
        public string channelId = "205";//平台编号
        /// <summary>
        /// msg holds no setting; its text points to AndroidManifest.xml, where this channel is
        /// configured.
        /// </summary>
        public string msg = "配置在AndroidManifest.xml里面";//配置

        public Qihoo()
        {


        }
    }
    [System.Serializable]
    public class Xiaomi : PInfo
    {
        public const string type = "mi";//平台标识
        public string channelId = "204";//平台编号
        public string AppId = "YOUR_XIAOMI_APP_ID";
        public string AppKey = "YOUR_XIAOMI_APP_KEY";
        public Xiaomi()
        {
        }
    }
    [System.Serializable]
    public class UC : PInfo
    {
        public const string type = "uc";//平台标识
        public string channelId = "202";//平台编号
        public string cpId = "YOUR_UC_CP_ID";
        public string gameId = "YOUR_UC_GAME_ID";

        public UC()
        {
        }
    }
    [System.Serializable]
    public class Tencent : PInfo
    {
        public const string type = "tencent";//平台标识
        /// <summary>
        /// Likewise, this text points to ysdkconf.ini as the place where this channel is
        /// configured.
        /// </summary>
        public string msg = "配置在ysdkconf.ini里面";//配置
        public string channelId = "201";//平台编号

        public Tencent()
        {
        }
    }
    [System.Serializable]
    public class Jimu : PInfo
    {
        public const string type = "jimu";//平台标识
        public string channelId = "218";//平台编号
        public string AppId = "YOUR_JIMU_APP_ID";
        public string AppKey = "YOUR_JIMU_APP_KEY";
        /// <summary>
        /// AppPartner starts as "1" rather than a placeholder, as ServerSeqNum does in Dl.
        /// </summary>
        public string AppPartner = "1";
        public string AppReferer = "YOUR_JIMU_APP_REFERER";
        public Jimu()
        {
        }
    }
    [System.Serializable]
    public class Wandoujia : PInfo
    {
        public const string type = "wdj";//平台标识
        public string channelId = "219";//平台编号
        public string msg = "配置在AndroidManifest.xml里面";

        public Wandoujia()
        {
        }
    }
    [System.Serializable]
    public class Mumayi : PInfo
    {
        public const string type = "wdj";//平台标识
        public string channelId = "220";//平台编号
        public string AppKey = "YOUR_MUMAYI_APP_KEY";


        public Mumayi()
        {
        }


    }

    [System.Serializable]
    public class Huawei : PInfo
    {
        public const string type = "huawei";//平台标识
        public string channelId = "221";//平台编号
        public string AppId = "YOUR_HUAWEI_APP_ID";
        public string CpId = "YOUR_HUAWEI_CP_ID";
        public string PublicKey = "YOUR_HUAWEI_PUBLIC_KEY";
        public string PayPrivateKeyURL = "http://203.0.113.10/defend/sdk/huawei/getPayPrivate.php";
        public string BuoyPrivateKeyURL = "http://203.0.113.10/defend/sdk/huawei/getBuoyPrivate.php";
       
        public Huawei()
        {
        }

    }
    [System.Serializable]
    public class Dl : PInfo
    {
        public const string type = "dl";//平台标识
        public string channelId = "222";//平台编号
        public string MerchantId = "YOUR_DL_MERCHANT_ID";
        public string AppId = "YOUR_DL_APP_ID";
        public string AppKey = "YOUR_DL_APP_KEY";
        public string ServerSeqNum = "1";


        public Dl()
        {
        }

    } 
    [System.Serializable]
    public class Guopan : PInfo
    {
        public const string type = "guopan";//平台标识
        public string channelId = "214";//平台编号
        public string AppId = "YOUR_GUOPAN_APP_ID";
        public string AppKey = "YOUR_GUOPAN_APP_KEY";

        public Guopan()
        {
        }

    }
    [System.Serializable]
    public class Haima : PInfo
    {
        public const string type = "haima";//平台标识
        public string channelId = "217";//平台编号
        /// <summary>
        /// testUpdateMode is the only bool setting among the channel classes, and it defaults to
        /// false.
        /// </summary>
        public bool testUpdateMode = false;
        public string AppId = "YOUR_HAIMA_APP_ID";

        public Haima()
        {
        }

    }
}
