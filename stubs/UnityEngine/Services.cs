// Stand-in for the Unity engine's static services (Time, Random, Debug, Physics, Input, PlayerPrefs,
// Resources, Application) and collision data (Collision, ContactPoint). Not Unity: plain
// replacements with only what the game's scripts use; PlayerPrefs are kept in memory.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Time
    {
        public static float time { get; internal set; }
        public static float deltaTime { get { return Host.frameTime; } }
    }

    public static class Random
    {
        // Seeded, so that a run repeats itself exactly.
        static System.Random generator = new System.Random(1);

        public static float Range(float min, float max) { return min + (float)generator.NextDouble() * (max - min); }

        // The int form leaves max out.
        public static int Range(int min, int max) { return max > min ? generator.Next(min, max) : min; }
    }

    public static class Debug
    {
        public static void Log(object message) { Host.log?.WriteLine(message); }
    }

    public static class Physics
    {
        internal static HashSet<(int, int)> ignored = new HashSet<(int, int)>();

        public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore)
        {
            if (ignore) { ignored.Add((layer1, layer2)); ignored.Add((layer2, layer1)); }
            else { ignored.Remove((layer1, layer2)); ignored.Remove((layer2, layer1)); }
        }
    }

    // The mouse, as the host sets it.
    public static class Input
    {
        internal static bool buttonDown;
        public static Vector3 mousePosition { get; internal set; }

        public static bool GetMouseButtonDown(int button) { return button == 0 && buttonDown; }
    }

    public static class PlayerPrefs
    {
        static Dictionary<string, object> values = new Dictionary<string, object>();

        static T Get<T>(string key, T defaultValue) { return values.TryGetValue(key, out object v) && v is T t ? t : defaultValue; }

        public static int GetInt(string key, int defaultValue) { return Get(key, defaultValue); }
        public static float GetFloat(string key, float defaultValue) { return Get(key, defaultValue); }
        public static string GetString(string key, string defaultValue) { return Get(key, defaultValue); }
        public static void SetInt(string key, int value) { values[key] = value; }
        public static void SetFloat(string key, float value) { values[key] = value; }
        public static void SetString(string key, string value) { values[key] = value; }
        public static void DeleteAll() { values.Clear(); }
    }

    public static class Resources
    {
        // The prefab that the host put in under that name, else a blank placeholder: missing art.
        public static Object Load(string path)
        {
            if (!Host.prefabs.TryGetValue(path, out GameObject prefab)) prefab = Host.Prefab(path);
            return prefab;
        }
    }

    public static class Application
    {
        public static string loadedLevelName { get; private set; } = string.Empty;

        // The scene's objects go, but those kept by DontDestroyOnLoad; then the host's builder for
        // the named scene, if it gave one, builds it.
        public static void LoadLevel(string name)
        {
            loadedLevelName = name;
            foreach (GameObject go in Host.objects.ToArray())
                if (go.transform.parent == null && !go.keep) Host.DestroyNow(go);
            if (Host.scenes.TryGetValue(name, out Action build)) build();
        }

        internal static void Reset() { loadedLevelName = string.Empty; }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Vector3 normal;
    }

    public class Collision
    {
        public Vector3 relativeVelocity;
        public Collider collider;
        public GameObject gameObject;
        public ContactPoint[] contacts;
    }
}
