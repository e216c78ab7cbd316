// Plain stand-in for the Unity engine's static services (namespace UnityEngine): application,
// time, screen, touch input, PlayerPrefs kept in memory, logging, and a sign-in that has no service
// behind it. The host (Engine and example/) sets what a device would.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Application
    {
        /// <summary>
        /// False: the stand-in plays a device build. A test may set it.
        /// </summary>
        public static bool isEditor;
        public static int targetFrameRate;

        /// <summary>
        /// The scene index last asked for.
        /// </summary>
        public static int loadedLevel;

        /// <summary>
        /// Loads no scene: records and logs the index; the host builds the scene.
        /// </summary>
        public static void LoadLevel(int index)
        {
            loadedLevel = index;
            Debug.Log("Application.LoadLevel(" + index + ")");
        }
    }

    public static class Resources
    {
        public static void UnloadUnusedAssets()
        {
            Debug.Log("Resources.UnloadUnusedAssets()");
        }
    }

    public static class Time
    {
        /// <summary>
        /// Game seconds, which run at timeScale; Engine advances both clocks a frame at a time.
        /// </summary>
        public static float time;
        public static float timeScale = 1f;
        public static float realtimeSinceStartup;
    }

    public static class Screen
    {
        public static int width = 960;
        public static int height = 640;
    }

    public enum TouchPhase
    {
        Began,
        Moved,
        Stationary,
        Ended,
        Canceled
    }

    public struct Touch
    {
        public TouchPhase phase;
    }

    public static class Input
    {
        /// <summary>
        /// This frame's touches, set by the host.
        /// </summary>
        public static Touch[] touches = new Touch[0];
    }

    public static class PlayerPrefs
    {
        private static readonly Dictionary<string, object> values = new Dictionary<string, object>();

        public static bool HasKey(string key)
        {
            return values.ContainsKey(key);
        }

        public static int GetInt(string key)
        {
            object value;
            return values.TryGetValue(key, out value) && value is int ? (int)value : 0;
        }

        public static void SetInt(string key, int value)
        {
            values[key] = value;
        }

        public static void SetString(string key, string value)
        {
            values[key] = value;
        }

        public static void DeleteKey(string key)
        {
            values.Remove(key);
        }

        public static void DeleteAll()
        {
            values.Clear();
        }
    }

    public static class Debug
    {
        /// <summary>
        /// Every line logged, in order, for the host to read back.
        /// </summary>
        public static readonly List<string> Lines = new List<string>();

        public static void Log(object message)
        {
            Lines.Add(message.ToString());
            Console.WriteLine("  log: " + message);
        }

        public static void LogError(object message)
        {
            Log("error: " + message);
        }
    }

    public class LocalUser
    {
        /// <summary>
        /// There is no sign-in service here, so the answer is always false.
        /// </summary>
        public void Authenticate(Action<bool> callback)
        {
            Debug.Log("Social.localUser.Authenticate: no sign-in service, answered false");
            callback(false);
        }
    }

    public static class Social
    {
        public static readonly LocalUser localUser = new LocalUser();
    }
}
