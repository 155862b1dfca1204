// Stand-in for the Android channel SDK bridge, the Java class com.xl.lrbattle.StarSDKUtil that
// SDKConnector calls (a channel's sign-in and billing service). It answers each call by
// UnitySendMessage to init's ObserverGameObject. It takes no payment: pay answers unpaid, or cancel
// when the player cancels. The host presses the buttons of the channel's own view.
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Text.Json.Nodes;
using com.unity3d.player;

namespace com.xl.lrbattle
{
    public static class StarSDKUtil
    {
        // The channel's settings: Xiaomi (StarPlatformType.XIAOMI) and its channel id.
        public static string platformType = "mi";
        public static string acid = "204";
        public static readonly Dictionary<string, string> meta = new Dictionary<string, string> { ["channel"] = "mi", ["channelId"] = "204" };
        public static readonly List<Dictionary<string, string>> products = new List<Dictionary<string, string>>
        {
            Product("gem_60", "6.00", "60 gems"),
            Product("gem_300", "30.00", "300 gems"),
        };

        public static bool PlayerCancelsPay;
        public static bool FloatViewShown;
        public static string ExtendData;
        static string observer;

        static Dictionary<string, string> Product(string fpid, string price, string name) => new Dictionary<string, string>
        {
            ["fpid"] = fpid, ["price"] = price, ["price_info"] = "CNY " + price, ["productName"] = name, ["productInfo"] = name,
        };

        static void Send(string method, object answer)
        {
            UnityPlayer.UnitySendMessage(observer, method, answer as string ?? JsonSerializer.Serialize(answer));
        }

        public static void init(string json)
        {
            observer = (string)JsonNode.Parse(json)["ObserverGameObject"];
            Send("StarSDKInitCallBack", new { code = "0", acid, platformType, isShowSDKLogin = true });
        }

        public static void login()
        {
            Send("StarSDKLoginCallBack", new { code = "0", uid = platformType + "_" + Environment.TickCount64, sessionkey = Guid.NewGuid().ToString("N") });
        }

        public static void logout() { Send("StarSDKLogoutCallBack", new { code = "0" }); }

        public static void pay(string json)
        {
            if (PlayerCancelsPay) Send("StarSDKPayCancelCallBack", new { code = "0" });
            else Send("StarSDKPayCallBack", new { code = "-1", msg = "not paid: " + (string)JsonNode.Parse(json)["fpid"] });
        }

        public static void getSkuDetails() { Send("StarSDKSkuDetailsCallBack", new { details = JsonSerializer.Serialize(products) }); }

        public static void showFloatView() { FloatViewShown = true; }

        public static void hideFloatView() { FloatViewShown = false; }

        public static void submitExtendData(string json) { ExtendData = json; }

        public static string getMeta(string key) => meta.TryGetValue(key, out var value) ? value : null;

        // The buttons of the channel's own view.
        public static void PressExit() { Send("StarSDKDoExitCallBack", string.Empty); }

        public static void PressLogout() { logout(); }
    }
}
