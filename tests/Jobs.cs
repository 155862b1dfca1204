/*
 * Runs the example program's jobs end to end in this process against a local StarServer and checks
 * what they print to standard output. Each test gets its own instance, which takes a free loopback
 * port, starts a server on it and puts its address in STAR_SERVER before any job runs. Dispose
 * stops that server. Run clears SDKConnector's cached channel class and captures standard output
 * around Program.Main. Parallel tests are disabled because the engine stubs keep static state,
 * such as PlayerPrefs and GUILayout, that every job shares.
 */
using System;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using com.pelsalio.starsdk;
using com.xl.starads;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job run as the example runs it, in this process; the engine's state is one for all.
public class Jobs : IDisposable
{
    /// <summary>
    /// Field initialisers run before the constructor body, so the server and the environment
    /// variable both use this port.
    /// </summary>
    readonly int port = FreePort();
    readonly StarServer server;

    public Jobs()
    {
        server = new StarServer(port);
        // Set in this process's environment, where Program.Main runs, so each job started by Run
        // sees this instance's port.
        Environment.SetEnvironmentVariable("STAR_SERVER", "http://127.0.0.1:" + port);
    }

    public void Dispose() { server.Stop(); }

    /// <summary>
    /// Port 0 lets the operating system pick an unused port; the listener is stopped again so
    /// StarServer can bind that port.
    /// </summary>
    static int FreePort()
    {
        var listener = new TcpListener(IPAddress.Loopback, 0);
        listener.Start();
        int port = ((IPEndPoint)listener.LocalEndpoint).Port;
        listener.Stop();
        return port;
    }

    static string Run(params string[] args)
    {
        // SDKConnector keeps the channel's Java class once found, as on a device where it never changes.
        typeof(SDKConnector).GetField("_ajc", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // Only standard output is captured; the Debug stub writes to standard error, so log lines
        // never reach the returned text.
        var output = new StringWriter();
        var console = Console.Out;
        Console.SetOut(output);
        // The finally block restores the console even when Main throws, so later tests still print
        // normally.
        try { Program.Main(args); }
        finally { Console.SetOut(console); }
        return output.ToString();
    }

    [Fact]
    public void UpdateOnCellularOver2MBAsksWaitsAndYesShowsProgress()
    {
        // 3145728 bytes is 3 × 1048576, over 2M on cellular, so the player is asked, answers yes,
        // and the download runs to 3.00M.
        string output = Run("update", "cellular", "3145728", "yes");
        Assert.Contains("更新下載需要消耗3M流量", output);
        Assert.Contains("after 3 frames: downloadNetworkYes False", output);
        Assert.Contains("progress: 100.00% (3.00M/3.00M) slider 1", output);
    }

    [Fact]
    public void UpdateCancelClearsTheSingletonAndTheOwner()
    {
        // Answering cancel must tear the UI down, so no progress line may appear.
        string output = Run("update", "cellular", "3145728", "cancel");
        Assert.Contains("CreateUI again gives the same UI: True", output);
        Assert.Contains("UI gone: instance null, owner.testingUI null", output);
        Assert.DoesNotContain("progress", output);
    }

    /// <summary>
    /// Wifi at 3M, or cellular at exactly 2097152 bytes (2M), skips the question, so the cancel
    /// answer is never used and the download finishes.
    /// </summary>
    [Theory]
    [InlineData("wifi", "3145728", "3.00M/3.00M")]
    [InlineData("cellular", "2097152", "2.00M/2.00M")]
    public void UpdateOnWifiOrUpTo2MBGoesOnWithoutAsking(string network, string bytes, string done)
    {
        string output = Run("update", network, bytes, "cancel");
        Assert.DoesNotContain("question", output);
        Assert.Contains("progress: 100.00% (" + done + ") slider 1", output);
    }

    [Fact]
    public void DragonDrawsAButtonPerClipAndCrossFadesToTheClickedOne()
    {
        // The click on attack is taken by the button drawn with that text, and the Animator's
        // state becomes that clip's name.
        string output = Run("dragon", "idle,attack,fly", "attack");
        Assert.Contains("buttons: idle, attack, fly", output);
        Assert.Contains("state: attack", output);
    }

    [Fact]
    public void InitWithoutAChannelAnswersCodeZeroWithOwnAccounts()
    {
        string output = Run("init");
        Assert.Contains("OnInit {\"code\":\"0\"}", output);
        Assert.Contains("ACID 1, PT , IsShowSDKLogin False", output);
    }

    [Fact]
    public void LoginIsVerifiedAndAWrongPasswordFailsEvenAfterASuccess()
    {
        // Registers the account first so that the login below has a real user to verify.
        Run("register", "alice", "pw1", "a@x.org");
        Assert.Matches("OnLogin \\{\"uid\":\"\\d+\",\"sessionkey\":\"\\w+\",\"code\":\"0\"\\}", Run("login", "alice", "pw1"));
        // A successful login leaves no passwordLogin key in PlayerPrefs.
        Assert.False(PlayerPrefs.HasKey("passwordLogin"));
        Assert.Contains("OnLogin {\"msg\":\"wrong username or password\",\"code\":\"-1\"}", Run("login", "alice", "wrong"));
    }

    [Fact]
    public void LoginWithNoServerOrNoAnswerEndsInCodeMinusOne()
    {
        // With the server stopped the connection is refused; the silent listener then accepts but
        // never answers, and the lowered OutTime makes the wait end quickly.
        server.Stop();
        Assert.Contains("\"code\":\"-1\"", Run("login", "alice", "pw1"));
        var silent = new TcpListener(IPAddress.Loopback, port);
        silent.Start();
        Responder.OutTime = 1;
        try { Assert.Contains("\"code\":\"-1\"", Run("login", "alice", "pw1")); }
        finally
        {
            // Put back in finally so later tests keep the usual timeout even if the assertion
            // fails.
            Responder.OutTime = 20;
            silent.Stop();
        }
    }

    [Fact]
    public void RegisterThenBindEmailAnswerTheCaller()
    {
        Assert.Contains("answer {\"uid\":\"100001\",\"username\":\"bob\",\"email\":\"b@x.org\"}", Run("register", "bob", "pw", "b@x.org"));
        // A second register with a taken username is refused, and bindemail only succeeds with the
        // right password.
        Assert.Contains("answer {\"err\":\"username taken\"}", Run("register", "bob", "pw2", "c@x.org"));
        Assert.Contains("answer {\"uid\":\"100001\",\"username\":\"bob\",\"email\":\"new@x.org\"}", Run("bindemail", "bob", "pw", "new@x.org"));
        Assert.Contains("answer {\"err\":\"wrong username or password\"}", Run("bindemail", "bob", "bad", "new@x.org"));
    }

    [Theory]
    [InlineData("logout", "carol", "pw")]
    [InlineData("android", "logout", "")]
    public void LogoutClearsTheSessionAndAnswersCodeZero(string a, string b, string c)
    {
        Run("register", "carol", "pw", "c@x.org");
        string output = Run(a, b, c);
        Assert.Contains("\"code\":\"0\"}\nOnLogout {\"code\":\"0\"}", output);
        Assert.Contains("session after logout: openid '', sessionkey ''", output);
    }

    [Fact]
    public void ChannelInitSetsAcidAndPlatformAndSdkLoginIsVerified()
    {
        Assert.Contains("ACID 204, PT mi, IsShowSDKLogin True", Run("android", "init"));
        Assert.Matches("OnLogin \\{\"uid\":\"mi_\\d+\",\"sessionkey\":\"\\w+\",\"code\":\"0\"\\}", Run("android", "login"));
    }

    [Fact]
    public void ChannelPayIsUnpaidOrCancelled()
    {
        Assert.Contains("OnPay {\"msg\":\"not paid: gem_60\",\"code\":\"-1\"}", Run("android", "pay", "gem_60"));
        Assert.Contains("OnPayCancel {\"code\":\"0\"}", Run("android", "pay", "gem_60", "cancel"));
    }

    [Fact]
    public void ChannelSkuListFillsDetails()
    {
        Assert.Contains("gem_60 6.00 60 gems\ngem_300 30.00 300 gems", Run("android", "skus"));
    }

    [Fact]
    public void ChannelExitAndLogoutReachTheGame()
    {
        Assert.Contains("OnExit ", Run("android", "exit"));
        Assert.Contains("OnLogout {\"code\":\"0\"}", Run("android", "viewlogout"));
    }

    [Fact]
    public void IosStoreInitSucceedsAndPurchaseFailsNamingTheProduct()
    {
        string output = Run("ios", "gem_100");
        Assert.Contains("OnSuccess extra", output);
        Assert.Contains("OnFail {\"productIdentifier\":\"gem_100\",\"error\":\"payment not made\"}", output);
    }

    [Theory]
    [InlineData("UnityAds", "1234567")]
    [InlineData("Chartboost", "app", "signature")]
    [InlineData("GoogleMobile", "interstitial", "rewarded")]
    [InlineData("InMobi", "account", "interstitial", "1", "rewarded", "2")]
    public void AdsShowBothKindsThenClose(string type, params string[] ids)
    {
        string output = Run(new[] { "ads", type }.Concat(ids).ToArray());
        // UnityAds prints no cache line; the other networks cache the interstitial before showing
        // it.
        string cache = type == "UnityAds" ? "" : type + ": cache interstitial\n";
        Assert.Contains(cache + "ready interstitial True\n" + type + ": display interstitial\n" + type + ": close\n", output);
        Assert.Contains("ready rewarded video True\n" + type + ": display rewarded video\n" + type + ": close\n", output);
    }

    [Theory]
    [InlineData(StarADSType.Type_UnityAds)]
    [InlineData(StarADSType.Type_Chartboost)]
    [InlineData(StarADSType.Type_GoogleMobile)]
    [InlineData(StarADSType.Type_InMobi)]
    public void AdsShowWithNothingReadyRaisesFail(string type)
    {
        // Builds the StarADS directly instead of through Run, after clearing engine state, and
        // records which ad type raised the failure event.
        Engine.Reset();
        string failed = null;
        Action<string, string> onFail = (t, error) => failed = t;
        StarADSConnector.didFailToLoadInPlay += onFail;
        var ads = new GameObject("StarADS").AddComponent<StarADS>();
        ads.adsInfoSet = new ADSInfoSet { Chartboost = new ChartboostSet(), GoogleMobile = new GoogleMobileSet(), UnityAds = new UnityAdsSet(), InMobi = new InMobiSet() };
        ads.Create(type).showRewardedVideo();
        // Unsubscribed so the handler doesn't fire during later tests.
        StarADSConnector.didFailToLoadInPlay -= onFail;
        Assert.Equal(type, failed);
    }
}
