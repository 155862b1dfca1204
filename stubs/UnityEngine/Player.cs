// Stand-in for the Unity engine (UnityEngine.dll): the player's settings, log, clock, preferences,
// HTTP requests and resources, and the iOS player's UnitySendMessage.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Runtime.InteropServices;
using System.Text.Json.Nodes;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
    public enum RuntimePlatform { LinuxPlayer, Android, IPhonePlayer }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public enum SendMessageOptions { RequireReceiver, DontRequireReceiver }

    public class HideInInspector : Attribute { }

    // The log goes to standard error, so that standard output keeps what the host prints.
    public static class Debug
    {
        public static void Log(object message) { Console.Error.WriteLine(message); }
        public static void LogError(object message) { Console.Error.WriteLine("Error: " + message); }
    }

    public static class Application
    {
        static RuntimePlatform current = RuntimePlatform.LinuxPlayer;

        // The host sets both. On IPhonePlayer the native plugins get the player's UnitySendMessage.
        public static RuntimePlatform platform
        {
            get => current;
            set
            {
                current = value;
                if (value == RuntimePlatform.IPhonePlayer) UnityRegisterSendMessage(iosSendMessage);
            }
        }

        public static NetworkReachability internetReachability { get; set; } = NetworkReachability.ReachableViaLocalAreaNetwork;

        delegate void SendMessageFunction(string obj, string method, string message);

        static readonly SendMessageFunction iosSendMessage = com.unity3d.player.UnityPlayer.UnitySendMessage;

        [DllImport("__Internal")]
        static extern void UnityRegisterSendMessage(SendMessageFunction function);
    }

    public static class Time
    {
        static readonly Stopwatch clock = Stopwatch.StartNew();
        public static float time => (float)clock.Elapsed.TotalSeconds;
    }

    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> prefs = new Dictionary<string, string>();
        public static void SetString(string key, string value) { prefs[key] = value; }
        public static void DeleteKey(string key) { prefs.Remove(key); }
        public static bool HasKey(string key) => prefs.ContainsKey(key);
    }

    // An HTTP GET that runs in the background from the moment it is made.
    public class WWW : IDisposable
    {
        static readonly HttpClient http = new HttpClient();
        readonly CancellationTokenSource cancel = new CancellationTokenSource();
        readonly Task<string> request;

        public WWW(string url) { request = http.GetStringAsync(url, cancel.Token); }

        public bool isDone => request.IsCompleted;
        public string error => request.IsFaulted ? request.Exception.InnerException.Message : null;
        public string text => request.IsCompletedSuccessfully ? request.Result : string.Empty;

        public static string EscapeURL(string s) => Uri.EscapeDataString(s);

        // Stops the request if it still runs.
        public void Dispose() { cancel.Cancel(); }
    }

    // Loads a prefab from the Resources folders that the build copies beside the program. A prefab
    // is JSON: an object has a name, "active" (true if left out), "components" and "children"; a
    // component has a "type" and "fields" whose values are paths from the root to an object, which
    // set the field to that object or to its component of the field's type.
    public static class Resources
    {
        public static Object Load(string path)
        {
            var file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".prefab");
            if (!File.Exists(file)) return null;
            var links = new List<(Component, JsonObject)>();
            var root = Build(JsonNode.Parse(File.ReadAllText(file)), null, links);
            foreach (var (component, fields) in links)
                foreach (var field in fields)
                {
                    var f = component.GetType().GetField(field.Key);
                    var target = root.transform.Find((string)field.Value).gameObject;
                    f.SetValue(component, f.FieldType == typeof(GameObject) ? target
                        : (object)target.components.First(f.FieldType.IsInstanceOfType));
                }
            return root;
        }

        static GameObject Build(JsonNode node, Transform parent, List<(Component, JsonObject)> links)
        {
            var go = new GameObject((string)node["name"], false);
            go.SetActive((bool?)node["active"] ?? true);
            go.transform.parent = parent;
            foreach (var c in node["components"]?.AsArray() ?? new JsonArray())
            {
                var type = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType((string)c["type"])).First(t => t != null);
                var component = go.AddComponent(type);
                if (c["fields"] is JsonObject fields) links.Add((component, fields));
            }
            foreach (var child in node["children"]?.AsArray() ?? new JsonArray()) Build(child, go.transform, links);
            return go;
        }
    }
}
