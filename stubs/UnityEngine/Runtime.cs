// A plain stand-in for the Unity engine, which is not rebuilt: input, prefs and the small types that the scripts call.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        W, S, I, K, T, G, UpArrow, DownArrow, Escape
    }

    // The host sets axes and held keys, as a keyboard would.
    public static class Input
    {
        public static Dictionary<string, float> axes = new Dictionary<string, float>();
        public static HashSet<KeyCode> keys = new HashSet<KeyCode>();

        /// <summary>
        /// The value is returned exactly as the host set it, with none of the smoothing that Unity
        /// applies to keyboard axes.
        /// </summary>
        public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

        public static bool GetKey(KeyCode key) => keys.Contains(key);

        public static bool GetKey(string name) => keys.Contains(Enum.Parse<KeyCode>(name, true));
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, int> ints = new Dictionary<string, int>();

        public static int GetInt(string key) => ints.GetValueOrDefault(key);

        public static void SetInt(string key, int value) => ints[key] = value;

        public static void DeleteAll() => ints.Clear();
    }

    public static class Application
    {
        public static bool quitRequested;

        public static void Quit() => quitRequested = true;
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Random
    {
        static System.Random random = new System.Random();

        /// <summary>
        /// NextDouble never reaches 1, so maxInclusive is never returned, unlike Unity's float
        /// Range, which includes it.
        /// </summary>
        public static float Range(float minInclusive, float maxInclusive) => minInclusive + (float)random.NextDouble() * (maxInclusive - minInclusive);

        public static int Range(int minInclusive, int maxExclusive) => random.Next(minInclusive, maxExclusive);
    }

    public static class Mathf
    {
        public static float Sqrt(float f) => (float)Math.Sqrt(f);

        public static int FloorToInt(float f) => (int)Math.Floor(f);
    }

    public class WaitForSecondsRealtime
    {
        public float waitTime;

        public WaitForSecondsRealtime(float time) => waitTime = time;
    }

    public class HeaderAttribute : Attribute
    {
        public HeaderAttribute(string header)
        {
        }
    }

    public class SerializeField : Attribute
    {
    }

    public class Sprite : Object
    {
    }

    public class RuntimeAnimatorController : Object
    {
    }

    public class SpriteRenderer : Component
    {
        public Sprite sprite;
        public bool flipX;
    }

    public class Animator : Component
    {
        public RuntimeAnimatorController runtimeAnimatorController;
        Dictionary<string, bool> bools;

        // Made on first use, so that a copy of a template gets its own.
        public void SetBool(string name, bool value) => (bools ??= new Dictionary<string, bool>())[name] = value;

        public bool GetBool(string name) => bools?.GetValueOrDefault(name) ?? false;
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Image : Component
    {
        public Sprite sprite;
    }
}
