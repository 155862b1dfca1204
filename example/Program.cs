// The start: does the engine's part (objects, frames, clicks) and the game's part for each job, and
// prints what comes back. Commands: see README.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Threading;
using AssetBundles;
using com.pelsalio.starsdk;
using com.xl.lrbattle;
using com.xl.starads;
using LitJson;
using UnityEngine;
using UnityEngine.UI;

// The game's script beside SDKConnector: it receives the callbacks by name and prints them.
public class Game : MonoBehaviour
{
    /// <summary>
    /// Every callback name heard so far, never cleared; Wait polls it.
    /// </summary>
    public readonly List<string> heard = new List<string>();

    public void Hear(string callback, string message)
    {
        heard.Add(callback);
        Console.WriteLine(callback + " " + message);
    }

    void OnInit(string message) => Hear("OnInit", message);
    void OnLogin(string message) => Hear("OnLogin", message);
    void OnLogout(string message) => Hear("OnLogout", message);
    void OnExit(string message) => Hear("OnExit", message);
    void OnPay(string message) => Hear("OnPay", message);
    void OnPayCancel(string message) => Hear("OnPayCancel", message);
    void OnSkus(string message) => Hear("OnSkus", message);
    void OnSuccess(string message) => Hear("OnSuccess", message);
    void OnFail(string message) => Hear("OnFail", message);
}

public static class Program
{
    static Game game;
    static bool listening;

    public static void Main(string[] args)
    {
        Engine.Reset();
        // Any first argument not listed here, "android" included, goes to Sdk.
        switch (args[0])
        {
            case "update": Update(args[1] == "wifi", long.Parse(args[2]), args[3] == "yes"); break;
            case "dragon": Dragon(args[1].Split(','), args[2]); break;
            case "ios": Ios(args[1], args.Skip(2)); break;
            case "ads": Ads(args[1], args.Skip(2).ToArray()); break;
            default: Sdk(args); break;
        }
    }

    // Runs frames, 100 a second, until the condition holds.
    static void RunFrames(Func<bool> until, int most = 20000)
    {
        // The condition is tested before each frame, so nothing runs if it already holds; the
        // default cap of 20000 frames at 10 ms is about 200 seconds.
        for (int i = 0; i < most && !until(); i++)
        {
            Engine.RunFrame();
            Thread.Sleep(10);
        }
    }

    /// <summary>
    /// Satisfied by a name heard at any time, even before this call, since heard is never cleared.
    /// </summary>
    static void Wait(params string[] callbacks) { RunFrames(() => game.heard.Intersect(callbacks).Any()); }

    static void Update(bool wifi, long size, bool yes)
    {
        Application.internetReachability = wifi ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.ReachableViaCarrierDataNetwork;
        var owner = new GameObject("AssetBundleUpdate").AddComponent<AssetBundleUpdate>();
        owner.newDownloadFromNetworkSize = size;
        var ui = owner.testingUI = UpdateTestingUI.CreateUI();
        Console.WriteLine("CreateUI again gives the same UI: " + (UpdateTestingUI.CreateUI() == ui));
        owner.StartCoroutine(ui.WaitClick(owner));
        Engine.RunFrame();
        Console.WriteLine("tip2_info: " + ui.tip2_info.GetComponent<Text>().text);
        if (ui.downloadTipInfo.text != string.Empty)
        {
            Console.WriteLine("question: " + ui.downloadTipInfo.text);
            // Three frames with no click show that downloadNetworkYes stays false until the player
            // answers.
            RunFrames(() => false, 3);
            Console.WriteLine("after 3 frames: downloadNetworkYes " + owner.downloadNetworkYes + "; clicked " + (yes ? "yes" : "cancel"));
            if (yes) ui.ClickYes();
            else ui.ClickCancel();
        }
        if (!owner.downloadNetworkYes)
        {
            // Gives the UI up to 10 frames to tear itself down after a refusal.
            RunFrames(() => owner.testingUI == null, 10);
            Console.WriteLine("UI gone: instance " + (UpdateTestingUI.instance?.ToString() ?? "null") + ", owner.testingUI " + (owner.testingUI?.ToString() ?? "null"));
            return;
        }
        // The download's part: its figures advance by a quarter each time the UI has shown them.
        owner.isInNetDoloading = true;
        owner.totalNetDownloadSize = size;
        string shown = ui.downloadInfo.text;
        // Figures move only after the UI shows new text. The step is a quarter rounded up: size 10
        // gives 3, 6, 9, then 10 via Math.Min. isInNetDoloading is computed before the step, so
        // the full size is shown once before the loop stops; 100 frames is the cap.
        for (int frame = 0; frame < 100 && owner.isInNetDoloading; frame++)
        {
            Engine.RunFrame();
            if (ui.downloadInfo.text == shown) continue;
            shown = ui.downloadInfo.text;
            Console.WriteLine("progress: " + shown + " slider " + ui.downloadProgress.value);
            owner.isInNetDoloading = owner.currentNetDownloadSize < size;
            owner.currentNetDownloadSize = Math.Min(size, owner.currentNetDownloadSize + (size + 3) / 4);
            // A size of 0 makes this 0/0, which is NaN in float.
            owner.netProgress = (float)owner.currentNetDownloadSize / size;
        }
        // One more frame so the UI can react to the finished download.
        Engine.RunFrame();
    }

    static void Dragon(string[] clips, string click)
    {
        var dragon = new GameObject("BossDragon");
        var animator = dragon.AddComponent<Animator>();
        animator.runtimeAnimatorController = new RuntimeAnimatorController { animationClips = clips.Select(c => new AnimationClip { name = c }).ToArray() };
        new GameObject("collider").AddComponent<BoxCollider2D>().transform.parent = dragon.transform;
        dragon.AddComponent<BossDragon>();
        Engine.RunFrame();
        Console.WriteLine("buttons: " + string.Join(", ", GUILayout.Drawn));
        GUILayout.Click(click);
        Engine.RunFrame();
        Console.WriteLine("state: " + animator.State);
    }

    static void Sdk(string[] args)
    {
        // The account server is on this machine: STAR_SERVER, else port 8080.
        string server = Environment.GetEnvironmentVariable("STAR_SERVER") ?? "http://127.0.0.1:8080";
        // Keeps the built-in path and swaps only scheme, host and port. Must come before
        // StarSDKInit: init sends serverURL to the channel, and SDK_33RPG copies it when built.
        SDKConnector.serverURL = server + new Uri(SDKConnector.serverURL).AbsolutePath;
        bool android = args[0] == "android";
        // With "android" first, the platform is set and the word dropped, so args[0] is the
        // command either way.
        if (android)
        {
            Application.platform = RuntimePlatform.Android;
            args = args.Skip(1).ToArray();
        }
        var obj = new GameObject("StarSDK");
        game = obj.AddComponent<Game>();
        // On the same object as Game, because SDKConnector sends every callback to its own
        // GameObject.
        var sdk = obj.AddComponent<SDKConnector>();
        sdk.StarSDKInit("OnInit", "OnLogout", "OnExit");
        Wait("OnInit");
        Console.WriteLine("ACID " + sdk.ACID + ", PT " + sdk.PT + ", IsShowSDKLogin " + sdk.IsShowSDKLogin);
        switch (args[0])
        {
            case "login":
            case "logout":
                // StarSDKLogin acts only if init reported IsShowSDKLogin, StarLogin only if it did
                // not; a mismatch means no OnLogin, and Wait runs to its cap.
                if (android) sdk.StarSDKLogin("OnLogin");
                else sdk.StarLogin(args[1], args[2], "OnLogin");
                Wait("OnLogin");
                if (args[0] == "login") break;
                sdk.StarSDKLogout("OnLogout");
                Wait("OnLogout");
                Console.WriteLine("session after logout: openid '" + SDKConnector.openid + "', sessionkey '" + SDKConnector.sessionkey + "'");
                break;
            case "register":
                // sdk_33rpg exists only when init reported no SDK login; otherwise it is null
                // here.
                sdk.sdk_33rpg.Register(args[1], args[2], args[3], Answer);
                Wait("answer");
                break;
            case "bindemail":
                sdk.sdk_33rpg.AddEmail(args[1], args[2], args[3], Answer);
                Wait("answer");
                break;
            case "pay":
                StarSDKUtil.PlayerCancelsPay = args.Length > 2 && args[2] == "cancel";
                // openid is empty here, since this run never logged in.
                sdk.StarSDKPay(new StarPayInfo { fpid = args[1], openid = SDKConnector.openid }, "OnPay", "OnPayCancel");
                // Either outcome ends the wait.
                Wait("OnPay", "OnPayCancel");
                break;
            case "skus":
                sdk.StarSDKGetSkuDetail("OnSkus");
                Wait("OnSkus");
                // Details is null unless the reply carried details.
                foreach (var detail in sdk.Details) Console.WriteLine(detail.fpid + " " + detail.price + " " + detail.productName);
                break;
            case "floatview":
                sdk.StarSDKShowFloatView();
                Console.WriteLine("float view shown: " + StarSDKUtil.FloatViewShown);
                sdk.StarSDKHideFloatView();
                Console.WriteLine("float view shown: " + StarSDKUtil.FloatViewShown);
                break;
            case "role":
                sdk.StarSDKSubmitExtendData(new StarExtendDataInfo { type = StarExtendDataInfo.Type_EnterGame, userId = "1", userName = args[1], userLv = args[2], userServerId = "1", userServerName = "S1" });
                Console.WriteLine("channel got: " + StarSDKUtil.ExtendData);
                break;
            case "meta":
                Console.WriteLine(args[1] + " = " + SDKConnector.GetMeta(args[1]));
                break;
            case "exit":
                StarSDKUtil.PressExit();
                break;
            case "viewlogout":
                StarSDKUtil.PressLogout();
                break;
        }
    }

    static void Answer(JsonData data) { game.Hear("answer", data.ToJson()); }

    [DllImport("__Internal")]
    static extern void Store_AddProduct(string productIdentifier);

    static void Ios(string productId, IEnumerable<string> storeProducts)
    {
        foreach (var p in storeProducts) Store_AddProduct(p);
        Application.platform = RuntimePlatform.IPhonePlayer;
        game = new GameObject("Store").AddComponent<Game>();
        SDK.Init("Store", "extra", "OnSuccess", "OnFail");
        SDK.LoadProducts("Store", "OnSuccess", "OnFail");
        SDK.Purchase(productId, "extra", "Store", "OnSuccess", "OnFail", "OnCancel", "OnProgress");
    }

    static void Ads(string type, string[] ids)
    {
        Application.platform = RuntimePlatform.Android;
        // The events are static; the flag keeps handlers from being added twice if Ads runs again
        // in this process.
        if (!listening)
        {
            listening = true;
            StarADSConnector.didCacheInterstitial += t => Console.WriteLine(t + ": cache interstitial");
            StarADSConnector.didCacheRewardedVideo += t => Console.WriteLine(t + ": cache rewarded video");
            StarADSConnector.didDisplayInterstitial += t => Console.WriteLine(t + ": display interstitial");
            StarADSConnector.didDisplayRewardedVideo += t => Console.WriteLine(t + ": display rewarded video");
            StarADSConnector.didClose += t => Console.WriteLine(t + ": close");
            StarADSConnector.didFailToLoadInPlay += (t, error) => Console.WriteLine(t + ": fail " + error);
        }
        var ads = new GameObject("StarADS").AddComponent<StarADS>();
        // The inspector's part: the chosen network's settings, in their order, from the command line.
        ads.adsInfoSet = new ADSInfoSet { Chartboost = new ChartboostSet(), GoogleMobile = new GoogleMobileSet(), UnityAds = new UnityAdsSet(), InMobi = new InMobiSet() };
        // type must match an ADSInfoSet field name exactly; the same string goes to Create, which
        // finds the connector by name.
        object set = typeof(ADSInfoSet).GetField(type).GetValue(ads.adsInfoSet);
        FieldInfo[] fields = set.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public);
        // ids fill the set's public fields by position, converted to each field's type; more ids
        // than fields throws, as does a value Convert.ChangeType cannot convert. Reflection does
        // not promise field order.
        for (int i = 0; i < ids.Length; i++) fields[i].SetValue(set, Convert.ChangeType(ids[i], fields[i].FieldType));
        StarADSConnector connector = ads.Create(type);
        // Caching is requested before the ready check, so the check sees a load already asked for.
        connector.cacheInterstitial();
        Console.WriteLine("ready interstitial " + connector.isReadyInterstitial());
        connector.showInterstitial();
        connector.cacheRewardedVideo();
        Console.WriteLine("ready rewarded video " + connector.isReadyRewardedVideo());
        connector.showRewardedVideo();
    }
}
