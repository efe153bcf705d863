// Stand-in for UnityEngine Debug, Application, Screen, SystemInfo, Input, PlayerPrefs and attributes (Unity engine), not Unity's code.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Text;

namespace UnityEngine
{
    public static class Debug
    {
        public static bool isDebugBuild;
        static void Write(string kind, object message) { Console.Out.WriteLine(kind + (message == null ? "Null" : message.ToString())); }
        public static void Log(object message) { Write("", message); }
        public static void Log(object message, Object context) { Write("", message); }
        public static void LogFormat(string format, params object[] args) { Write("", string.Format(format, args)); }
        public static void LogWarning(object message) { Write("Warning: ", message); }
        public static void LogWarning(object message, Object context) { Write("Warning: ", message); }
        public static void LogError(object message) { Write("Error: ", message); }
        public static void LogError(object message, Object context) { Write("Error: ", message); }
        public static void Assert(bool condition) { if (!condition) Write("Error: ", "Assertion failed"); }
        public static void Assert(bool condition, object message) { if (!condition) Write("Error: ", "Assertion failed: " + message); }
        public static void LogException(Exception e)
        {
            StringBuilder sb = new StringBuilder(e.GetType().Name + ": " + e.Message);
            StackFrame[] frames = new StackTrace(e, true).GetFrames();
            for (int i = 0, n = 0; i < frames.Length && n < 6; i++)
            {
                System.Reflection.MethodBase m = frames[i].GetMethod();
                string at = m == null ? "" : (m.DeclaringType != null ? m.DeclaringType.FullName + "." : "") + m.Name;
                if (at == "" || at.StartsWith("System.") || at.Contains("InvokeStub_")) continue;
                sb.Append("\n  at " + at + " ()" + (frames[i].GetFileName() != null ? " in " + Path.GetFileName(frames[i].GetFileName()) + ":" + frames[i].GetFileLineNumber() : ""));
                n++;
            }
            Write("", sb.ToString());
        }
    }

    public enum RuntimePlatform { WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
    public enum NetworkReachability { NotReachable, ReachableViaCarrierDataNetwork, ReachableViaLocalAreaNetwork }

    public static class Application
    {
        public static string version = "1.0.0";
        public static RuntimePlatform platform = RuntimePlatform.Android;
        public static bool isEditor;
        public static int targetFrameRate = -1;
        public static NetworkReachability internetReachability { get { return Player.internetReachability; } }
        public static void OpenURL(string url) { Console.Out.WriteLine("OpenURL: " + url); }
        public static void Quit() { Console.Out.WriteLine("Application.Quit"); Player.Quit(); }
    }

    public static class SleepTimeout { public const int NeverSleep = -1, SystemSetting = -2; }

    public static class Screen
    {
        public static int width = 720, height = 1280, sleepTimeout = SleepTimeout.SystemSetting;
        public static bool fullScreen = true;
    }

    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier = "device-0001";
    }

    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow, Menu = 319
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key) { return Player.s_down.Contains(key); }
        /// <summary>
        /// In this stub GetKey reads the same set as GetKeyDown, whereas in Unity GetKey stays true
        /// on every frame the key is held and GetKeyDown only on the frame it was pressed.
        /// </summary>
        public static bool GetKey(KeyCode key) { return Player.s_down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return Player.s_up.Contains(key); }
    }

    public static class PlayerPrefs
    {
        public static string path = "PlayerPrefs.txt";
        static Dictionary<string, string> s_values;

        static Dictionary<string, string> Values
        {
            get
            {
                if (s_values != null) return s_values;
                s_values = new Dictionary<string, string>();
                if (File.Exists(path))
                    foreach (string line in File.ReadAllLines(path))
                    {
                        int i = line.IndexOf('=');
                        if (i > 0) s_values[Unescape(line.Substring(0, i))] = Unescape(line.Substring(i + 1));
                    }
                return s_values;
            }
        }

        static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\n", "\\n").Replace("\r", "\\r").Replace("=", "\\e"); }
        static string Unescape(string s)
        {
            StringBuilder sb = new StringBuilder();
            for (int i = 0; i < s.Length; i++)
            {
                if (s[i] != '\\' || i + 1 == s.Length) { sb.Append(s[i]); continue; }
                char c = s[++i];
                sb.Append(c == 'n' ? '\n' : c == 'r' ? '\r' : c == 'e' ? '=' : c);
            }
            return sb.ToString();
        }

        /// <summary>
        /// Every Set writes the whole file at once in this stub, while Unity keeps changes in
        /// memory until Save is called or the application quits.
        /// </summary>
        static void Set(string key, string value) { Values[key] = value; Save(); }
        static string Get(string key, char type)
        {
            string v;
            return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
        }

        public static void SetInt(string key, int value) { Set(key, "i" + value); }
        public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }
        public static void SetString(string key, string value) { Set(key, "s" + value); }
        public static int GetInt(string key, int defaultValue = 0) { string v = Get(key, 'i'); return v == null ? defaultValue : int.Parse(v); }
        public static float GetFloat(string key, float defaultValue = 0f) { string v = Get(key, 'f'); return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture); }
        public static string GetString(string key, string defaultValue = "") { return Get(key, 's') ?? defaultValue; }
        public static bool HasKey(string key) { return Values.ContainsKey(key); }
        public static void DeleteKey(string key) { if (Values.Remove(key)) Save(); }
        public static void DeleteAll() { Values.Clear(); Save(); }
        public static void Save()
        {
            StringBuilder sb = new StringBuilder();
            foreach (KeyValuePair<string, string> kv in Values) sb.Append(Escape(kv.Key)).Append('=').Append(Escape(kv.Value)).Append('\n');
            string dir = Path.GetDirectoryName(Path.GetFullPath(path));
            if (!Directory.Exists(dir)) Directory.CreateDirectory(dir);
            // Values go to a plain text file of key=value lines, each value carrying a one-letter
            // type prefix, instead of Unity's per-platform storage.
            File.WriteAllText(path, sb.ToString());
        }
        internal static void Reload() { s_values = null; }
    }

    [AttributeUsage(AttributeTargets.Field)] public class SerializeField : Attribute { }
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = true)] public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
    [AttributeUsage(AttributeTargets.Field)] public class TooltipAttribute : Attribute { public TooltipAttribute(string tooltip) { } }
}

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        public string name { get { return Player.s_scene; } }
        /// <summary>
        /// Always true here, unlike Unity, where a Scene made with the default constructor is not
        /// valid.
        /// </summary>
        public bool IsValid() { return true; }
    }

    public static class SceneManager
    {
        public static void LoadScene(string sceneName) { Player.LoadScene(sceneName); }
        public static Scene GetActiveScene() { return new Scene(); }
    }
}
