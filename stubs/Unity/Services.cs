// Stand-in for UnityEngine's services: PlayerPrefs (a JSON file), WWW/WWWForm (real HTTP through HttpClient),
// AudioSource/AudioClip (a printed line, a running clock), Texture, Camera, ParticleSystem,
// TouchScreenKeyboard, and the Android bridge classes (Android only, never reached here).
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Text.Json;
using System.Threading.Tasks;

namespace UnityEngine
{
    // Kept in the file named by the setting PLAYERPREFS_PATH, else in the user's local data folder.
    public static class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_PATH") is string p && p != ""
            ? p : System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "SwordBattleSamurai", "PlayerPrefs.json");

        static Dictionary<string, string> Values =>
            values ??= File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(FilePath)) : new Dictionary<string, string>();

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) ? v : "";
        /// <summary>
        /// Each set writes the whole file straight away, whereas Unity keeps changes in memory
        /// until PlayerPrefs.Save or until the application quits.
        /// </summary>
        public static void SetString(string key, string value)
        {
            Values[key] = value;
            Directory.CreateDirectory(System.IO.Path.GetDirectoryName(System.IO.Path.GetFullPath(FilePath)));
            File.WriteAllText(FilePath, JsonSerializer.Serialize(Values));
        }
        internal static void Unload() => values = null;
    }

    public class WWWForm
    {
        internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();
        public void AddField(string name, string value) => fields.Add(new KeyValuePair<string, string>(name, value));
        public void AddField(string name, int value) => AddField(name, value.ToString());
    }

    // GET, or a form POST; the setting http_proxy names the proxy it goes through.
    public class WWW
    {
        readonly Task<byte[]> task;
        string failure;

        public WWW(string url, WWWForm form = null) { task = Fetch(url, form); }

        async Task<byte[]> Fetch(string url, WWWForm form)
        {
            string proxy = Environment.GetEnvironmentVariable("http_proxy");
            var handler = new HttpClientHandler { UseProxy = !string.IsNullOrEmpty(proxy), Proxy = string.IsNullOrEmpty(proxy) ? null : new WebProxy(proxy) };
            using var client = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(10) };
            try
            {
                using var response = form == null ? await client.GetAsync(url) : await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
                if (!response.IsSuccessStatusCode) failure = (int)response.StatusCode + " " + response.ReasonPhrase;
                return await response.Content.ReadAsByteArrayAsync();
            }
            catch (Exception e) { failure = e.Message; return new byte[0]; }
        }

        internal void Wait() => task.Wait();
        public bool isDone => task.IsCompleted;
        public string error { get { Wait(); return failure; } }
        public byte[] bytes => task.Result;
        public string text => Encoding.UTF8.GetString(bytes);
        public static string EscapeURL(string s) => WebUtility.UrlEncode(s);
    }

    public class AudioClip : Object
    {
        public float length { get; }
        public AudioClip(string name, float length) { this.name = name; this.length = length; }
    }

    // No sound: a Play prints one line; time runs while playing and is 0 again when the clip ends.
    public class AudioSource : Behaviour
    {
        static readonly List<AudioSource> playing = new List<AudioSource>();
        public AudioClip clip;
        public float volume = 1;
        public float time;
        public bool isPlaying => playing.Contains(this);

        public void Play()
        {
            if (clip == null) return;
            Console.WriteLine($"sound: {clip.name}{(time > 0 ? $" from {time:0.###}s" : "")}");
            if (!playing.Contains(this)) playing.Add(this);
        }
        public void Stop() { playing.Remove(this); time = 0; }

        internal static void Advance(float seconds)
        {
            foreach (var a in playing.ToArray())
            {
                if (a.destroyed || a.clip == null) { playing.Remove(a); continue; }
                a.time += seconds;
                if (a.time >= a.clip.length) a.Stop();
            }
        }
    }

    public class Texture : Object
    {
        public Texture(string name) { this.name = name; }
    }

    public class Camera : Behaviour
    {
        public float depth;
    }

    public class ParticleSystem : Component
    {
        public float startSize;
        /// <summary>
        /// Play, Stop, Clear, Simulate and Emit do nothing here, while Unity's ParticleSystem
        /// starts, stops, clears, advances or emits particles.
        /// </summary>
        public void Play() { }
        public void Stop() { }
        public void Clear(bool withChildren) { }
        public void Simulate(float t) { }
        public void Emit(int count) { }
    }

    public enum TouchScreenKeyboardType { Default }

    // Opened by the game; host/ finishes it with the text the player types.
    public class TouchScreenKeyboard
    {
        internal static TouchScreenKeyboard last;
        public string text;
        public bool active = true;
        public static TouchScreenKeyboard Open(string text, TouchScreenKeyboardType type)
        {
            Console.WriteLine("keyboard open: " + text);
            return last = new TouchScreenKeyboard { text = text };
        }
    }

    public class AndroidJavaObject : IDisposable
    {
        public AndroidJavaObject(string className, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public void Call(string method, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public T GetStatic<T>(string field) => throw new PlatformNotSupportedException("Android only");
        public T CallStatic<T>(string method, params object[] args) => throw new PlatformNotSupportedException("Android only");
        public void Dispose() { }
    }

    public class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className) { }
    }
}
