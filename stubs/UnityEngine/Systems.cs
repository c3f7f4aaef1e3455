// Stand-in for UnityEngine's static services: Time, Input, Screen, Application, PlayerPrefs, Debug and WWW (a real HTTP GET).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>
        /// Unity measures deltaTime from the real frame. Here it is always the fixed
        /// Engine.FrameTime, and time grows by exactly that amount each frame.
        /// </summary>
        public static float deltaTime => Engine.FrameTime;
        public static float time => Engine.ElapsedTime;
    }

    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public Vector2 position;
        public TouchPhase phase;
    }

    public enum KeyCode
    {
        Escape = 27
    }

    public static class Input
    {
        public static Vector3 mousePosition => Engine.PointerPosition;
        /// <summary>
        /// Unity also reports the right and middle mouse buttons. Here any button other than 0
        /// always reads as up.
        /// </summary>
        public static bool GetMouseButton(int button) => button == 0 && Engine.PointerDown;
        public static bool GetMouseButtonDown(int button) => button == 0 && Engine.PointerDown && !Engine.PointerWasDown;
        public static bool GetKey(KeyCode key) => Engine.KeysDown.Contains(key);
        public static bool GetKeyUp(KeyCode key) => !Engine.KeysDown.Contains(key) && Engine.KeysWereDown.Contains(key);
        // On a device a finger is also mouse button 0; the touch list follows the same pointer.
        public static Touch[] touches
        {
            get
            {
                if (Engine.PointerDown)
                {
                    TouchPhase phase = !Engine.PointerWasDown ? TouchPhase.Began
                        : Engine.PointerPosition != Engine.PointerLastPosition ? TouchPhase.Moved : TouchPhase.Stationary;
                    return new[] { new Touch { position = Engine.PointerPosition, phase = phase } };
                }
                if (Engine.PointerWasDown) return new[] { new Touch { position = Engine.PointerPosition, phase = TouchPhase.Ended } };
                return new Touch[0];
            }
        }
    }

    public static class Screen
    {
        public static int width = 720;
        public static int height = 1280;
    }

    public enum RuntimePlatform
    {
        WindowsEditor = 7, Android = 11, WP8Player = 20, MetroPlayerX64 = 19
    }

    public static class Application
    {
        public static RuntimePlatform platform => Engine.Platform;
        public static int loadedLevel => Engine.LoadedLevel;
        public static void LoadLevel(string name) => Engine.RequestLoad(name);
        public static void LoadLevel(int index) => Engine.RequestLoad(Engine.SceneName(index));
        public static void Quit()
        {
            Engine.Print("Application.Quit");
            // Unity's player would close at this point. Here only a flag is set, and frames keep
            // running for as long as the host keeps calling them.
            Engine.QuitRequested = true;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Engine.Print(message?.ToString() ?? "Null");
    }

    /// <summary>Kept in memory and, when the host names a file, written there on every change.</summary>
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, string> values = new Dictionary<string, string>();
        static string file;

        /// <summary>Host-facing: the file that keeps the prefs between runs (null: memory only).</summary>
        public static string File
        {
            get => file;
            set
            {
                file = value;
                values.Clear();
                if (file == null || !System.IO.File.Exists(file)) return;
                foreach (string line in System.IO.File.ReadAllLines(file))
                {
                    int tab = line.IndexOf('\t');
                    if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                }
            }
        }

        public static bool HasKey(string key) => values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        /// <summary>
        /// Unity stores a type with each key, so GetInt on a key written by SetString returns the
        /// default. Here every value is a string, so a numeric string set through SetString parses
        /// as an int.
        /// </summary>
        public static int GetInt(string key, int defaultValue) =>
            values.TryGetValue(key, out string s) && int.TryParse(s, out int i) ? i : defaultValue;
        public static void SetInt(string key, int value) { values[key] = value.ToString(); Save(); }
        public static string GetString(string key) => GetString(key, "");
        public static string GetString(string key, string defaultValue) => values.TryGetValue(key, out string s) ? s : defaultValue;
        public static void SetString(string key, string value) { values[key] = value ?? ""; Save(); }
        public static void Save()
        {
            if (file == null) return;
            var lines = new List<string>();
            foreach (var kv in values) lines.Add(Uri.EscapeDataString(kv.Key) + "\t" + Uri.EscapeDataString(kv.Value));
            System.IO.File.WriteAllLines(file, lines);
        }
    }

    /// <summary>
    /// A real HTTP GET; HttpClient goes through the proxy named by http_proxy when it is set. Requests go out one after
    /// another in the order they are made.
    /// </summary>
    public class WWW
    {
        static Task last = Task.CompletedTask;
        static readonly object order = new object();
        readonly Task request;
        volatile bool done;
        string body, failure;

        public WWW(string url)
        {
            lock (order) request = last = last.ContinueWith(async _ =>
            {
                try
                {
                    string proxy = Environment.GetEnvironmentVariable("http_proxy") ?? Environment.GetEnvironmentVariable("HTTP_PROXY");
                    var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy) };
                    if (handler.UseProxy) handler.Proxy = new WebProxy(proxy);
                    using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(5) };
                    using HttpResponseMessage response = await client.GetAsync(url);
                    body = await response.Content.ReadAsStringAsync();
                    if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                }
                catch (Exception e)
                {
                    body = "";
                    failure = e.GetBaseException().Message;
                }
                done = true;
            }).Unwrap();
        }

        internal void Wait() => request.Wait();
        public string text => done ? body : "";
        public string error => done ? failure : null;
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }
}
