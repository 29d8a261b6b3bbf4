// Stand-in for Unity's PlayerPrefs, Debug, Application and Handheld (UnityEngine): own code; prefs are kept
// in memory, the rest prints output lines through Host.Emit.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public static class PlayerPrefs
    {
        static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static int GetInt(string key, int defaultValue = 0) => values.TryGetValue(key, out object v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => values[key] = value;
        public static bool HasKey(string key) => values.ContainsKey(key);
        public static void DeleteAll() => values.Clear();

        /// <summary>
        /// Empty, as prefs live only in this in-memory dictionary; Unity's PlayerPrefs.Save writes
        /// the prefs to disk.
        /// </summary>
        public static void Save()
        {
        }
    }

    public static class Debug
    {
        public static void Log(object message) => Host.Emit("log", message?.ToString() ?? "Null");
        public static void LogError(object message) => Host.Emit("error", message?.ToString() ?? "Null");

        public static void LogException(Exception exception)
        {
            MethodBase at = new StackTrace(exception).GetFrame(0)?.GetMethod();
            LogError(exception.GetType().Name + ": " + exception.Message + (at == null ? "" : " (at " + at.DeclaringType?.Name + "." + at.Name + ")"));
        }
    }

    public static class Application
    {
        public static string bundleIdentifier => "com.example.hospital";
        public static void OpenURL(string url) => Host.Emit("url", url);
        public static void Quit() => Host.Emit("quit", "");
    }

    public static class Handheld
    {
        public static void Vibrate() => Host.Emit("vibrate", "");
    }
}
