// Stands in for Unity's engine: Time, Application, Screen, Debug, PlayerPrefs, attributes, Android classes and the stand-in's settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
    // The stand-in's settings: environment variables, or set in code before use.
    public static class EngineSettings
    {
        static string Env(string n, string d) { string v = Environment.GetEnvironmentVariable(n); return string.IsNullOrEmpty(v) ? d : v; }
        public static RuntimePlatform Platform = (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Env("UNITY_PLATFORM", "Android"), true);
        public static SystemLanguage Language = (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Env("UNITY_LANGUAGE", "English"), true);
        public static string PersistentDataPath = Env("UNITY_DATA_PATH", Path.Combine(Path.GetTempPath(), "unity-standin-data"));
        public static string ResourcesPath = Env("UNITY_RESOURCES", Path.Combine(AppContext.BaseDirectory, "Resources"));
        public static int ScreenWidth = int.Parse(Env("UNITY_SCREEN_WIDTH", "960"));
        public static int ScreenHeight = int.Parse(Env("UNITY_SCREEN_HEIGHT", "640"));
    }

    public static partial class Time
    {
        public static float time { get; private set; }
        public static float deltaTime { get; private set; }
        public static float unscaledDeltaTime { get; private set; }
        public static float unscaledTime { get; private set; }
        /// <summary>
        /// This returns the frame-stepped unscaledTime, so in this stub it stays fixed within a
        /// frame, unlike Unity's realtimeSinceStartup, which reads the real clock on each call.
        /// </summary>
        public static float realtimeSinceStartup { get { return unscaledTime; } }
        public static float timeScale { get; set; } = 1f;
        public static int frameCount { get; private set; }
        internal static void Advance(float seconds)
        {
            frameCount++;
            unscaledDeltaTime = seconds; unscaledTime += seconds;
            deltaTime = seconds * timeScale; time += deltaTime;
        }
        internal static void Reset() { time = deltaTime = unscaledDeltaTime = unscaledTime = 0; frameCount = 0; timeScale = 1f; }
    }

    public enum RuntimePlatform
    {
        OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5,
        WindowsEditor = 7, IPhonePlayer = 8, PS3 = 9, XBOX360 = 10, Android = 11, NaCl = 12, LinuxPlayer = 13, FlashPlayer = 15,
        MetroPlayerX86 = 18, MetroPlayerX64 = 19, MetroPlayerARM = 20, WP8Player = 21, BB10Player = 22, TizenPlayer = 23, PSP2 = 24, PS4 = 25, XboxOne = 27
    }

    public enum SystemLanguage
    {
        Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese,
        Finnish, French, German, Greek, Hebrew, Hugarian, Icelandic, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian,
        Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish,
        Ukrainian, Vietnamese, Unknown, Hungarian = Hugarian
    }

    public sealed partial class Application
    {
        public static RuntimePlatform platform { get { return EngineSettings.Platform; } }
        public static SystemLanguage systemLanguage { get { return EngineSettings.Language; } }
        public static string persistentDataPath { get { Directory.CreateDirectory(EngineSettings.PersistentDataPath); return EngineSettings.PersistentDataPath; } }
        public static string loadedLevelName { get; internal set; } = "";
        public static int loadedLevel { get; internal set; }
        public static void LoadLevel(string name) { EngineLoop.LoadLevel(name); }
        /// <summary>
        /// This stub only records the URL with EngineLoop, unlike Unity, which opens it.
        /// </summary>
        public static void OpenURL(string url) { EngineLoop.Record("OpenURL " + url); }
        /// <summary>
        /// This stub only records the call, and the program keeps running, unlike Unity, which
        /// quits the application.
        /// </summary>
        public static void Quit() { EngineLoop.Record("Quit"); }
        public delegate void LogCallback(string condition, string stackTrace, LogType type);
        public static void RegisterLogCallback(LogCallback handler) { Debug.callback = handler; }
    }

    public enum LogType { Error, Assert, Warning, Log, Exception }

    public sealed partial class Screen
    {
        public static int width { get { return EngineSettings.ScreenWidth; } }
        public static int height { get { return EngineSettings.ScreenHeight; } }
        public static int sleepTimeout { get; set; } = SleepTimeout.SystemSetting;
    }

    public sealed class SleepTimeout
    {
        public const int NeverSleep = -1;
        public const int SystemSetting = -2;
    }

    public sealed partial class Debug
    {
        internal static Application.LogCallback callback;
        static void Write(LogType type, object message)
        {
            string text = message == null ? "Null" : message.ToString();
            if (type == LogType.Error || type == LogType.Exception) lock (EngineLoop.Errors) EngineLoop.Errors.Add(text);
            Console.WriteLine((type == LogType.Log ? "" : type + ": ") + text);
            // The callback gets an empty stack trace in this stub, unlike Unity, which passes the
            // stack trace text.
            if (callback != null) callback(text, "", type);
        }
        public static void Log(object message) { Write(LogType.Log, message); }
        public static void LogWarning(object message) { Write(LogType.Warning, message); }
        public static void LogError(object message) { Write(LogType.Error, message); }
        public static void LogException(Exception exception) { Write(LogType.Exception, exception); }
    }

    public sealed partial class PlayerPrefs
    {
        static Dictionary<string, string> values;
        static string loadedFrom;
        static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }
        static Dictionary<string, string> Values
        {
            get
            {
                string path = FilePath;
                if (values != null && loadedFrom == path) return values;
                values = new Dictionary<string, string>();
                loadedFrom = path;
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int tab = line.IndexOf('\t');
                        if (tab > 0) values[Uri.UnescapeDataString(line.Substring(0, tab))] = Uri.UnescapeDataString(line.Substring(tab + 1));
                    }
                return values;
            }
        }
        internal static void Reload() { values = null; }
        /// <summary>
        /// Every set writes the whole file straight away in this stub, unlike Unity, which writes
        /// to disk on Save or on quitting.
        /// </summary>
        static void Set(string key, string v) { Values[key] = v; Save(); }
        static string Get(string key, char type) { string v; return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null; }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static void SetInt(string key, int value) { Set(key, "i" + value.ToString(CultureInfo.InvariantCulture)); }
        public static string GetString(string key) { return GetString(key, ""); }
        public static string GetString(string key, string defaultValue) { return Get(key, 's') ?? defaultValue; }
        public static int GetInt(string key, int defaultValue) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v, CultureInfo.InvariantCulture); }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            File.WriteAllLines(FilePath, Values.Select(p => Uri.EscapeDataString(p.Key) + "\t" + Uri.EscapeDataString(p.Value)));
        }
    }

    [AttributeUsage(AttributeTargets.Field)] public sealed class HideInInspector : Attribute { }
    [AttributeUsage(AttributeTargets.Field)] public sealed class SerializeField : Attribute { }
    // Android: com.unity3d.player.UnityPlayer.currentActivity reaches Device.UnityPlayerActivity; other classes are recorded.
    public partial class AndroidJavaObject : IDisposable
    {
        internal readonly string className;
        internal object target;
        internal AndroidJavaObject(string className, object target) { this.className = className; this.target = target; }
        internal static string Args(object[] args) { return "(" + string.Join(", ", (args ?? new object[0]).Select(a => a == null ? "null" : a.ToString())) + ")"; }
        object Forward(string method, object[] args)
        {
            if (target == null) { EngineLoop.Record("Android " + className + "." + method + Args(args)); return null; }
            Type t = target as Type ?? target.GetType();
            System.Reflection.MethodInfo m = t.GetMethod("Call", new[] { typeof(string), typeof(object[]) });
            if (m == null) { EngineLoop.Record("Android " + className + "." + method + Args(args)); return null; }
            try { return m.Invoke(m.IsStatic ? null : target, new object[] { method, args ?? new object[0] }); }
            catch (System.Reflection.TargetInvocationException ex) { throw ex.InnerException ?? ex; }
        }
        public void Call(string methodName, params object[] args) { Forward(methodName, args); }
        /// <summary>
        /// This stub only records the read and returns default(T), unlike Unity, which reads the
        /// Java static field.
        /// </summary>
        public virtual T GetStatic<T>(string fieldName) { EngineLoop.Record("Android " + className + " get " + fieldName); return default(T); }
        public void Dispose() { }
    }

    public partial class AndroidJavaClass : AndroidJavaObject
    {
        public AndroidJavaClass(string className) : base(className, null) { }
        public override T GetStatic<T>(string fieldName)
        {
            if (className == "com.unity3d.player.UnityPlayer" && fieldName == "currentActivity" && typeof(T) == typeof(AndroidJavaObject))
            {
                Type t = Type.GetType("Device.UnityPlayerActivity, Device");
                System.Reflection.MethodInfo m = t == null ? null : t.GetMethod("Call", new[] { typeof(string), typeof(object[]) });
                object activity = m == null ? null : m.IsStatic ? t : (t.GetProperty("current")?.GetValue(null) ?? t.GetField("current")?.GetValue(null) ?? Activator.CreateInstance(t));
                return (T)(object)new AndroidJavaObject("com.unity3d.player.UnityPlayer.currentActivity", activity);
            }
            return base.GetStatic<T>(fieldName);
        }
    }

}
