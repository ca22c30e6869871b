// Stand-in for the Unity engine: Time, Input, Random, Debug and PlayerPrefs.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.Json;

namespace UnityEngine
{
    public static class Time
    {
        /// <summary>A fixed step: every frame is the same length of game time.</summary>
        public static float deltaTime
        {
            get { return Engine.Step; }
        }
    }

    public enum KeyCode
    {
        None,
        K
    }

    /// <summary>The host sets the pointer and the presses; a press lasts one frame.</summary>
    public static class Input
    {
        internal static bool buttonDown;
        internal static KeyCode keyDown;
        public static Vector3 mousePosition;
        public static bool multiTouchEnabled { get; set; }

        public static bool GetMouseButtonDown(int button)
        {
            return button == 0 && buttonDown;
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return key != KeyCode.None && key == keyDown;
        }
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        public static void InitState(int seed)
        {
            random = new System.Random(seed);
        }

        /// <summary>A whole number from min up to but not including max.</summary>
        public static int Range(int min, int max)
        {
            return random.Next(min, max);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Engine.Output.WriteLine(message);
        }
    }

    /// <summary>
    /// Keys kept in memory; Save writes them to the file named by the PLAYERPREFS_FILE environment
    /// variable, else PlayerPrefs.json beside the program, and the next start reads them back.
    /// </summary>
    public static class PlayerPrefs
    {
        static Dictionary<string, JsonElement> keys = Read();

        static string FilePath
        {
            get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? Path.Combine(AppContext.BaseDirectory, "PlayerPrefs.json"); }
        }

        static Dictionary<string, JsonElement> Read()
        {
            return File.Exists(FilePath) ? JsonSerializer.Deserialize<Dictionary<string, JsonElement>>(File.ReadAllText(FilePath)) : new Dictionary<string, JsonElement>();
        }

        public static bool HasKey(string key)
        {
            return keys.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            return keys.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.Number ? v.GetInt32() : 0;
        }

        public static string GetString(string key)
        {
            return keys.TryGetValue(key, out JsonElement v) && v.ValueKind == JsonValueKind.String ? v.GetString() : "";
        }

        public static void SetInt(string key, int value)
        {
            keys[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void SetString(string key, string value)
        {
            keys[key] = JsonSerializer.SerializeToElement(value);
        }

        public static void Save()
        {
            File.WriteAllText(FilePath, JsonSerializer.Serialize(keys));
        }
    }
}
