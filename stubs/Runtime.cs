// Stand-in for Unity's runtime services: Time, Input, Debug, PlayerPrefs, Application, JsonUtility and
// Resources, as the Unity player gives them to scripts.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json;

namespace UnityEngine {

    public enum KeyCode { B, C, D, N, R, S, X, Z, Space, UpArrow }

    public static class Time {
        public static float time { get; internal set; }
        public static float deltaTime { get; internal set; }
        public static int frameCount { get; internal set; }
    }

    public static class Input {
        internal static HashSet<KeyCode> pressed = new HashSet<KeyCode>();
        internal static HashSet<KeyCode> down = new HashSet<KeyCode>();

        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
    }

    public static class Debug {
        public static void Log(object message) => Console.WriteLine(message);
        public static void LogError(object message) => Console.WriteLine("Error: " + message);
        public static void LogException(Exception exception) => Console.WriteLine("Exception: " + exception);
    }

    /// <summary>
    /// Kept in memory for the run.
    /// </summary>
    public static class PlayerPrefs {
        internal static readonly Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => ints.TryGetValue(key, out int v) ? v : defaultValue;
        public static void SetInt(string key, int value) => ints[key] = value;
    }

    public static class Application {
        public static string streamingAssetsPath => Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
    }

    public static class JsonUtility {
        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
    }

    /// <summary>
    /// Loads assets from the Resources folder beside the program; an AudioClip from a WAV file.
    /// </summary>
    public static class Resources {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();

        public static Object Load(string path, Type systemTypeInstance) {
            if (systemTypeInstance != typeof(AudioClip)) return null;
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", path + ".wav");
            if (!loaded.ContainsKey(path) && File.Exists(file)) loaded[path] = ReadWav(Path.GetFileNameWithoutExtension(path), File.ReadAllBytes(file));
            return loaded.TryGetValue(path, out Object asset) ? asset : null;
        }

        // The clip's length is its data chunk's size over the byte rate of its fmt chunk.
        private static AudioClip ReadWav(string name, byte[] wav) {
            int byteRate = 1, dataSize = 0;
            for (int i = 12; i + 8 <= wav.Length; i += 8 + BitConverter.ToInt32(wav, i + 4)) {
                string chunk = Encoding.ASCII.GetString(wav, i, 4);
                if (chunk == "fmt ") byteRate = BitConverter.ToInt32(wav, i + 16);
                if (chunk == "data") dataSize = BitConverter.ToInt32(wav, i + 4);
            }
            return AudioClip.Create(name, dataSize, 1, byteRate, false);
        }
    }
}
