// Stand-in for the Unity engine's services (UnityEngine): time, input fed by the host, PlayerPrefs in
// a JSON file, JsonUtility through Newtonsoft.Json, Debug, Application, Resources and scene loading.
using System;
using System.Collections.Generic;
using System.IO;
using Newtonsoft.Json;

namespace UnityEngine
{
    public static class Time
    {
        internal static double _time;
        public static float timeScale { get; set; } = 1;
        public static float deltaTime { get; private set; }
        public static float time => (float)_time;
        public static int frameCount { get; private set; }

        internal static void Advance()
        {
            frameCount++;
            deltaTime = Engine.FrameTime * timeScale;
            _time += deltaTime;
        }
    }

    public enum KeyCode { None, S }
    public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

    public struct Touch
    {
        public TouchPhase phase { get; set; }
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> _held = new HashSet<KeyCode>(), _wasHeld = new HashSet<KeyCode>(), _up = new HashSet<KeyCode>();
        static TouchPhase? _touch;

        public static bool GetKey(KeyCode key) => _held.Contains(key);
        public static bool GetKeyUp(KeyCode key) => _up.Contains(key);
        public static int touchCount => _touch == null ? 0 : 1;
        /// <summary>
        /// The index is ignored, so any index gives the single touch. With no touch, reading the
        /// null phase throws.
        /// </summary>
        public static Touch GetTouch(int index) => new Touch { phase = _touch.Value };

        // Host side: a key held or released, and one touch with its phase (null: no touch).
        public static void SetKey(KeyCode key, bool down)
        {
            if (down) _held.Add(key); else _held.Remove(key);
        }
        public static void SetTouch(TouchPhase? phase) => _touch = phase;

        internal static void BeginFrame()
        {
            _up.Clear();
            foreach (KeyCode k in _wasHeld)
                if (!_held.Contains(k))
                    _up.Add(k);
            _wasHeld.Clear();
            _wasHeld.UnionWith(_held);
        }

        // An ended touch lasts one frame.
        internal static void EndFrame()
        {
            if (_touch == TouchPhase.Ended)
                _touch = null;
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogException(Exception e) => Console.Error.WriteLine("Exception: " + e);
    }

    public enum SystemLanguage { English, Chinese, ChineseSimplified }

    public static class Application
    {
        public static SystemLanguage systemLanguage =>
            (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("zh") ? SystemLanguage.Chinese : SystemLanguage.English;
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class PlayerPrefs
    {
        class Store
        {
            public Dictionary<string, int> ints = new Dictionary<string, int>();
            public Dictionary<string, string> strings = new Dictionary<string, string>();
        }
        static Store _store;
        static string PathName => Environment.GetEnvironmentVariable("PLAYERPREFS") ?? "playerprefs.json";

        static Store Data => _store ??= File.Exists(PathName) ? JsonConvert.DeserializeObject<Store>(File.ReadAllText(PathName)) : new Store();
        static void Write() => File.WriteAllText(PathName, JsonConvert.SerializeObject(Data, Formatting.Indented));

        public static int GetInt(string key, int defaultValue = 0) => Data.ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static string GetString(string key, string defaultValue = "") => Data.strings.TryGetValue(key, out string v) ? v : defaultValue;
        public static void SetInt(string key, int value)
        {
            Data.ints[key] = value;
            // Each change is written to the file at once. Unity keeps changes in memory until
            // PlayerPrefs.Save or quitting.
            Write();
        }
        public static void SetString(string key, string value)
        {
            Data.strings[key] = value;
            Write();
        }
        public static void DeleteAll()
        {
            _store = new Store();
            Write();
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// Newtonsoft.Json also writes public properties and skips private [SerializeField] fields,
        /// which is not how Unity's JsonUtility behaves.
        /// </summary>
        public static string ToJson(object obj) => JsonConvert.SerializeObject(obj);
        public static T FromJson<T>(string json) => JsonConvert.DeserializeObject<T>(json);
    }

    public static class Resources
    {
        static readonly Dictionary<string, Object> _assets = new Dictionary<string, Object>();
        // Host side: the asset that Load returns for a path.
        public static void Register(string path, Object asset) => _assets[path] = asset;
        public static Object Load(string path) => _assets.TryGetValue(path, out Object a) ? a : null;
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        static readonly Dictionary<string, Action> _scenes = new Dictionary<string, Action>();
        static Action _pending;

        // Host side: the builder of a scene's objects.
        public static void Register(string name, Action build) => _scenes[name] = build;

        // Like Unity, the load happens once the current frame is over.
        public static void LoadScene(string sceneName) => _pending = _scenes[sceneName];

        internal static void LoadPending()
        {
            Action build = _pending;
            _pending = null;
            if (build != null)
                Engine.LoadScene(build);
        }
    }
}
