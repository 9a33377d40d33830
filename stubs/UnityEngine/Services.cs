// Stand-in of the Unity engine (not Unity's code): input, screen, time, application, player prefs, resources, logging, JSON.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.Json.Nodes;

namespace UnityEngine
{
    public struct Touch
    {
        public Vector2 position;
        public Vector2 deltaPosition;
    }

    /// <summary>Set by the host; a press or release counts for the frame in which it happens.</summary>
    public static class Input
    {
        public static Vector3 mousePosition;
        static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        internal static void Reset() { mousePosition = Vector3.zero; held.Clear(); down.Clear(); axes.Clear(); }
        internal static void EndFrame() { down.Clear(); }

        public static void SetButton(string name, bool pressed)
        {
            if (pressed && held.Add(name)) down.Add(name);
            if (!pressed) held.Remove(name);
        }
        public static void SetMouseButton(int button, bool pressed) { SetButton("mouse" + button, pressed); }
        public static void SetAxis(string name, float value) { axes[name] = value; }

        public static bool GetMouseButtonDown(int button) { return down.Contains("mouse" + button); }
        public static bool GetMouseButton(int button) { return held.Contains("mouse" + button); }
        /// <summary>
        /// Any name works here: a button never set reads as up, where Unity throws an
        /// ArgumentException for a button not set up in its input settings.
        /// </summary>
        public static bool GetButton(string name) { return held.Contains(name); }
        public static bool GetButtonDown(string name) { return down.Contains(name); }
        /// <summary>
        /// An axis never set reads 0 here, where Unity throws an ArgumentException for an axis its
        /// input settings lack.
        /// </summary>
        public static float GetAxis(string name) { return axes.TryGetValue(name, out float v) ? v : 0f; }
        /// <summary>The host gives no touches.</summary>
        public static int touchCount { get { return 0; } }
        public static Touch GetTouch(int index) { throw new ArgumentOutOfRangeException(nameof(index)); }
    }

    public enum ScreenOrientation { Portrait, PortraitUpsideDown, LandscapeLeft, LandscapeRight, AutoRotation }
    public static class SleepTimeout { public const int NeverSleep = -1; }

    public static class Screen
    {
        public static int width = 1280, height = 720;
        public static ScreenOrientation orientation;
        public static bool autorotateToPortrait, autorotateToPortraitUpsideDown, autorotateToLandscapeLeft, autorotateToLandscapeRight;
        public static int sleepTimeout;
        /// <summary>
        /// The fullscreen argument is ignored here, while Unity also switches the fullscreen mode.
        /// </summary>
        public static void SetResolution(int w, int h, bool fullscreen) { width = w; height = h; }
    }

    public static class Time
    {
        public static float time;
        public static float deltaTime = 0.02f;
        public static float fixedDeltaTime = 0.02f;
    }

    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string persistentDataPath = Environment.GetEnvironmentVariable("GAME_DATA_DIR") ?? Path.Combine(Path.GetTempPath(), "craps-data");
        public static string dataPath { get { return AppContext.BaseDirectory; } }
        public static bool runInBackground;
        static NetworkReachability? reachability;

        /// <summary>The machine's network state unless the host or a test sets one.</summary>
        public static NetworkReachability internetReachability
        {
            get { return reachability ?? (System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable() ? NetworkReachability.ReachableViaLocalAreaNetwork : NetworkReachability.NotReachable); }
            set { reachability = value; }
        }

        /// <summary>
        /// Only prints the URL to the console, where Unity opens it in the system's browser or
        /// handler.
        /// </summary>
        public static void OpenURL(string url) { Console.WriteLine("[OpenURL] " + url); }
    }

    public static class Debug
    {
        /// <summary>Written to Player.log in the data folder, as a player build does.</summary>
        public static void Log(object message)
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.AppendAllText(Path.Combine(Application.persistentDataPath, "Player.log"), message + Environment.NewLine);
        }
        public static void LogError(object message) { Log(message); }
    }

    public static class SystemInfo
    {
        /// <summary>Generated once and kept in the data folder.</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                string file = Path.Combine(Application.persistentDataPath, "device-id");
                if (!File.Exists(file))
                {
                    Directory.CreateDirectory(Application.persistentDataPath);
                    File.WriteAllText(file, Guid.NewGuid().ToString("N"));
                }
                return File.ReadAllText(file).Trim();
            }
        }
    }

    /// <summary>Kept in a JSON file in the data folder.</summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> values = new Dictionary<string, JsonElement>();
        static string File_ { get { return Path.Combine(Application.persistentDataPath, "playerprefs.json"); } }

        internal static void Load()
        {
            values = File.Exists(File_) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(File_)) : new Dictionary<string, JsonElement>();
        }
        static void Set(string key, object value)
        {
            // Every set, like every delete, writes the whole file at once, where Unity keeps
            // changes in memory until Save or a normal quit.
            values[key] = JsonSerializer.SerializeToElement(value);
            Save();
        }
        public static void Save()
        {
            Directory.CreateDirectory(Application.persistentDataPath);
            File.WriteAllText(File_, JsonSerializer.Serialize(values));
        }
        public static bool HasKey(string key) { return values.ContainsKey(key); }
        public static void DeleteKey(string key) { values.Remove(key); Save(); }
        public static void SetInt(string key, int value) { Set(key, value); }
        public static void SetFloat(string key, float value) { Set(key, value); }
        public static void SetString(string key, string value) { Set(key, value); }
        public static int GetInt(string key, int defaultValue = 0)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number && e.TryGetInt32(out int v) ? v : defaultValue;
        }
        public static float GetFloat(string key, float defaultValue = 0f)
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.Number ? e.GetSingle() : defaultValue;
        }
        public static string GetString(string key, string defaultValue = "")
        {
            return values.TryGetValue(key, out JsonElement e) && e.ValueKind == JsonValueKind.String ? e.GetString() : defaultValue;
        }
    }

    public static class Resources
    {
        /// <summary>An object the host registered, else a JSON asset in the Resources folder; null when missing.</summary>
        public static Object Load(string path)
        {
            Object registered = Engine.Resource(path);
            if (registered != null) return registered;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".json");
            if (!File.Exists(file)) return null;
            Type type = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => a.GetTypes())
                .FirstOrDefault(t => t.Name == Path.GetFileName(path) && typeof(ScriptableObject).IsAssignableFrom(t));
            if (type == null) return null;
            var asset = (Object)Activator.CreateInstance(type, true);
            asset.name = path;
            JsonUtility.FromJsonOverwrite(File.ReadAllText(file), asset);
            return asset;
        }
    }

    /// <summary>Public fields and [SerializeField] fields, as Unity serializes them.</summary>
    public static class JsonUtility
    {
        static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        static IEnumerable<FieldInfo> Fields(Type type)
        {
            for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
                foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                    if (f.IsPublic || f.IsDefined(typeof(SerializeField))) yield return f;
        }

        public static string ToJson(object obj)
        {
            var json = new JsonObject();
            foreach (FieldInfo f in Fields(obj.GetType()))
                json[f.Name] = JsonSerializer.SerializeToNode(f.GetValue(obj), f.FieldType, options);
            return json.ToJsonString();
        }

        public static T FromJson<T>(string json)
        {
            object obj = typeof(T).GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes) != null
                ? Activator.CreateInstance(typeof(T), true) : System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(typeof(T));
            FromJsonOverwrite(json, obj);
            return (T)obj;
        }

        public static void FromJsonOverwrite(string json, object obj)
        {
            JsonElement root = JsonDocument.Parse(json).RootElement;
            foreach (FieldInfo f in Fields(obj.GetType()))
                if (root.TryGetProperty(f.Name, out JsonElement e))
                    f.SetValue(obj, f.FieldType == typeof(TextAsset) ? new TextAsset(e.GetString()) : e.Deserialize(f.FieldType, options));
        }
    }
}
