// Stand-in for the Unity engine: Debug, Application, Screen, PlayerPrefs, JsonUtility.
using System;
using System.Collections.Generic;
using System.IO;
using LitJson;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message == null ? "Null" : message.ToString());
        /// <summary>
        /// Warnings and errors print like plain messages here. Unity logs them with their own
        /// warning and error log types.
        /// </summary>
        public static void LogWarning(object message) => Log(message);
        public static void LogError(object message) => Log(message);
    }

    public static class Application
    {
        public static string dataPath { get; set; } = ".";
        public static string productName { get; set; } = "";
        public static string identifier { get; set; } = "";
        public static int targetFrameRate { get; set; } = -1;
    }

    public static class Screen
    {
        /// <summary>
        /// Both sizes can be set here and start at fixed values. In Unity, Screen.width and
        /// Screen.height are read-only and report the actual display.
        /// </summary>
        public static int width { get; set; } = 720;
        public static int height { get; set; } = 1280;
    }

    // Keys and values live in memory and in the JSON file EngineHost.PlayerPrefsPath (read when the
    // path is first used or changes; written on every change).
    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();
        static string loadedPath;

        static Dictionary<string, object> Values
        {
            get
            {
                string path = EngineHost.PlayerPrefsPath;
                if (path != loadedPath)
                {
                    loadedPath = path;
                    values = new Dictionary<string, object>();
                    if (!string.IsNullOrEmpty(path) && File.Exists(path))
                    {
                        JsonData data = JsonMapper.ToObject(File.ReadAllText(path));
                        foreach (string key in data.Keys)
                        {
                            JsonData v = data[key];
                            if (v.IsString) values[key] = (string)v;
                            else if (v.IsInt) values[key] = (int)v;
                            else if (v.IsLong) values[key] = (int)(long)v;
                            else if (v.IsDouble) values[key] = (float)(double)v;
                        }
                    }
                }
                return values;
            }
        }

        static void Write()
        {
            if (string.IsNullOrEmpty(loadedPath)) return;
            var writer = new JsonWriter { PrettyPrint = true };
            writer.WriteObjectStart();
            foreach (var pair in values)
            {
                writer.WritePropertyName(pair.Key);
                if (pair.Value is int i) writer.Write(i);
                else if (pair.Value is float f) writer.Write((double)f);
                else writer.Write((string)pair.Value);
            }
            writer.WriteObjectEnd();
            string dir = Path.GetDirectoryName(Path.GetFullPath(loadedPath));
            Directory.CreateDirectory(dir);
            File.WriteAllText(loadedPath, writer.ToString());
        }

        /// <summary>
        /// Every change is written to the file at once. Unity keeps changes in memory until Save is
        /// called or the application quits.
        /// </summary>
        static void Set(string key, object value) { Values[key] = value; Write(); }

        public static bool HasKey(string key) => Values.ContainsKey(key);
        public static int GetInt(string key) => GetInt(key, 0);
        public static int GetInt(string key, int defaultValue) => Values.TryGetValue(key, out var v) && v is int i ? i : defaultValue;
        public static void SetInt(string key, int value) => Set(key, value);
        public static string GetString(string key) => Values.TryGetValue(key, out var v) && v is string s ? s : "";
        public static void SetString(string key, string value) => Set(key, value ?? "");
        public static void Save() { var _ = Values; Write(); }
    }

    // Hands on to LitJson (public fields of the object's type).
    public static class JsonUtility
    {
        /// <summary>
        /// Private fields marked SerializeField are not written here, unlike Unity's JsonUtility,
        /// which includes them.
        /// </summary>
        public static string ToJson(object obj) => obj == null ? "" : JsonMapper.ToJson(obj);
        public static T FromJson<T>(string json) => JsonMapper.ToObject<T>(json);
    }
}
