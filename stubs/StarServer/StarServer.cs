// Stand-in for the game's account server (the PHP service at SDKConnector.serverURL): own accounts
// and session checks in memory, on 127.0.0.1. Run: dotnet run --project stubs/StarServer -- PORT
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Net;
using System.Text;
using System.Text.Json;
using System.Threading;

public class StarServer
{
    public const string ServicePath = "/auth/amfphp/Services/Star.php";

    class Account
    {
        public string password, email, uid;
    }

    readonly HttpListener listener = new HttpListener();
    readonly Dictionary<string, Account> accounts = new Dictionary<string, Account>();
    readonly Dictionary<string, string> sessions = new Dictionary<string, string>();

    public StarServer(int port)
    {
        listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
        listener.Start();
        new Thread(Serve) { IsBackground = true }.Start();
    }

    public static void Main(string[] args)
    {
        int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
        new StarServer(port);
        Console.WriteLine("account server on http://127.0.0.1:" + port + ServicePath);
        Thread.Sleep(Timeout.Infinite);
    }

    public void Stop() { listener.Close(); }

    void Serve()
    {
        while (listener.IsListening)
        {
            HttpListenerContext context;
            try { context = listener.GetContext(); }
            catch (Exception) { return; }
            var request = context.Request;
            if (request.Url.AbsolutePath != ServicePath) context.Response.StatusCode = 404;
            else
            {
                byte[] body = Encoding.UTF8.GetBytes(JsonSerializer.Serialize(Answer(request.QueryString)));
                context.Response.ContentType = "application/json";
                context.Response.OutputStream.Write(body, 0, body.Length);
            }
            context.Response.Close();
        }
    }

    object Answer(NameValueCollection query)
    {
        string username = query["username"] ?? string.Empty;
        accounts.TryGetValue(username, out Account account);
        bool signedIn = account != null && account.password == query["password"];
        switch (query["api"])
        {
            case "User.register":
                if (account != null) return new { err = "username taken" };
                account = new Account { password = query["password"], email = query["email"], uid = (100000 + accounts.Count + 1).ToString() };
                accounts[username] = account;
                return new { account.uid, username, account.email };
            case "User.login":
                if (!signedIn) return new { err = "wrong username or password" };
                string key = Guid.NewGuid().ToString("N");
                sessions[key] = account.uid;
                return new { account.uid, sessionkey = key };
            case "User.boundEmail":
                if (!signedIn) return new { err = "wrong username or password" };
                account.email = query["email"];
                return new { account.uid, username, account.email };
            case "SDK.login":
                string openid = query["openid"], sessionkey = query["sessionkey"];
                // Own accounts (AC_ID 1) need a session issued here; a channel vouches for its own.
                bool valid = query["AC_ID"] == "1"
                    ? sessionkey != null && sessions.TryGetValue(sessionkey, out string uid) && uid == openid
                    : !string.IsNullOrEmpty(openid) && !string.IsNullOrEmpty(sessionkey);
                if (!valid) return new { code = "-1" };
                return new { openid, sessionkey };
            default:
                return new { err = "unknown api" };
        }
    }
}
