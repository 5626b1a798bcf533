// Stand-in for the Unity engine (not the engine): its values, GUI, input, saved prefs, resources
// and the Social entry point, plain and working.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine.SocialPlatforms;
using Numerics = System.Numerics;

namespace UnityEngine
{
    public struct Quaternion
    {
        public float x, y, z, w;

        private Quaternion(Numerics.Quaternion q) { x = q.X; y = q.Y; z = q.Z; w = q.W; }

        private Numerics.Quaternion Value => new Numerics.Quaternion(x, y, z, w);

        public static Quaternion identity => new Quaternion(Numerics.Quaternion.Identity);

        /// <summary>
        /// Degrees about z, then x, then y, as the engine applies them.
        /// </summary>
        public static Quaternion Euler(float x, float y, float z)
        {
            const float radians = MathF.PI / 180.0f;
            return new Quaternion(Numerics.Quaternion.CreateFromYawPitchRoll(y * radians, x * radians, z * radians));
        }

        public static Quaternion Inverse(Quaternion rotation) => new Quaternion(Numerics.Quaternion.Inverse(rotation.Value));

        public static Quaternion operator *(Quaternion lhs, Quaternion rhs) => new Quaternion(lhs.Value * rhs.Value);
    }

    public record struct Color(float r, float g, float b, float a)
    {
        public static Color white => new Color(1, 1, 1, 1);
        public static Color grey => new Color(0.5f, 0.5f, 0.5f, 1);
        public static Color gray => grey;
        public static Color red => new Color(1, 0, 0, 1);
    }

    public record struct Vector2(float x, float y);

    public record struct Rect(float x, float y, float width, float height);

    public static class Mathf
    {
        public static float Max(float a, float b) => Math.Max(a, b);
        public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max);
        public static int CeilToInt(float f) => (int)Math.Ceiling(f);
    }

    public static class Random
    {
        private static System.Random generator = new System.Random();

        /// <summary>
        /// From 0 up to and including 1, in steps of 1/2^24.
        /// </summary>
        public static float value => generator.Next(0x1000001) / (float)0x1000000;

        /// <summary>
        /// From min up to, not including, max; min itself when the range is empty.
        /// </summary>
        public static int Range(int min, int max) => max <= min ? min : generator.Next(min, max);

        public static void InitState(int seed) => generator = new System.Random(seed);
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Screen
    {
        public static int width => 1280;
        public static int height => 720;
    }

    public static class Input
    {
        internal static bool mouseDown;

        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
    }

    public enum TextAnchor { MiddleCenter }

    public class GUIContent
    {
        public readonly string text;

        public GUIContent(string text) { this.text = text; }
    }

    public class GUIStyleState
    {
        public Color textColor;
    }

    public class GUIStyle
    {
        public GUIStyleState normal = new GUIStyleState();
        public TextAnchor alignment;
        public int fontSize;

        /// <summary>
        /// The stand-in's font: each character half the font size wide, a line 1.2 sizes high.
        /// </summary>
        public Vector2 CalcSize(GUIContent content) => new Vector2(content.text.Length * fontSize * 0.5f, fontSize * 1.2f);
    }

    public class GUISkin
    {
        public GUIStyle textArea = new GUIStyle();
    }

    public static class GUI
    {
        public static GUISkin skin { get; } = new GUISkin();
        public static Color color { get; set; } = Color.white;

        public static void Label(Rect position, string text, GUIStyle style) => Engine.drawing.Add((text, color));
    }

    /// <summary>
    /// Kept in a file, from the environment variable PLAYERPREFS_FILE, else in the user's
    /// application-data folder, and read back on the next launch.
    /// </summary>
    public static class PlayerPrefs
    {
        internal static Dictionary<string, int> values;

        private static string FilePath => Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") is { Length: > 0 } path ? path
            : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData, Environment.SpecialFolderOption.Create), "PlayerPrefs.txt");

        private static Dictionary<string, int> Values => values ??= File.Exists(FilePath)
            ? File.ReadLines(FilePath).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1]))
            : new Dictionary<string, int>();

        public static int GetInt(string key, int defaultValue = 0) => Values.TryGetValue(key, out var value) ? value : defaultValue;
        public static void SetInt(string key, int value) => Values[key] = value;
        public static void DeleteAll() => Values.Clear();
        public static void Save() => File.WriteAllLines(FilePath, Values.Select(pair => pair.Key + "=" + pair.Value));
    }

    public class Sprite : Object { }

    public class AudioSource : Component
    {
        // There is no sound device here to play on.
        public void Play() { }
    }

    /// <summary>
    /// Assets from the Resources folder beside the program, by path without extension; each
    /// path gives the same asset object on every load.
    /// </summary>
    public static class Resources
    {
        private static readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
        private static string Folder => Path.Combine(AppContext.BaseDirectory, "Resources");

        public static T Load<T>(string path) where T : Object, new()
        {
            if (!loaded.TryGetValue(path, out var asset))
            {
                var directory = Path.Combine(Folder, Path.GetDirectoryName(path));
                var assetName = Path.GetFileName(path);
                if (!Directory.Exists(directory) || !Directory.EnumerateFiles(directory, assetName + ".*").Any())
                    return null;
                loaded[path] = asset = new T { name = assetName };
            }
            return asset as T;
        }

        public static T[] LoadAll<T>(string path) where T : Object, new() =>
            Directory.GetFiles(Path.Combine(Folder, path)).OrderBy(file => file, StringComparer.Ordinal)
                .Select(file => Load<T>(path + "/" + Path.GetFileNameWithoutExtension(file))).ToArray();
    }

    public static class Application
    {
        // Prints the URL as the device would hand it on to the app that opens it.
        public static void OpenURL(string url) => Console.WriteLine("OpenURL: " + url);
    }

    public static class Social
    {
        public static ISocialPlatform Active { get; set; }
        public static ILocalUser localUser => Active.localUser;

        public static void ReportProgress(string achievementID, double progress, Action<bool> callback) => Active.ReportProgress(achievementID, progress, callback);
        public static void ReportScore(long score, string board, Action<bool> callback) => Active.ReportScore(score, board, callback);
        public static void ShowAchievementsUI() => Active.ShowAchievementsUI();
        public static void ShowLeaderboardUI() => Active.ShowLeaderboardUI();
    }
}
