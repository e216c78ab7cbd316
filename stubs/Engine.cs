// Plain stand-in for Unity's player loop, for the host (example/): the scene's live objects,
// messages sent to them by name, frames, and coroutines. Not part of Unity's API.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Real seconds one frame lasts; each frame is also one fixed step.
        /// </summary>
        public const float FrameSeconds = 0.02f;

        internal static readonly List<GameObject> objects = new List<GameObject>();

        private class Routine
        {
            public IEnumerator body;
            public float resumeAt;
        }

        private static readonly List<Routine> routines = new List<Routine>();
        private static readonly Dictionary<Tuple<Type, string>, MethodInfo> methods = new Dictionary<Tuple<Type, string>, MethodInfo>();

        /// <summary>
        /// Unloads the scene: its objects and coroutines are gone.
        /// </summary>
        public static void Clear()
        {
            objects.Clear();
            routines.Clear();
        }

        /// <summary>
        /// Sends a message such as Awake or Start to every active object of the scene.
        /// </summary>
        public static void Send(string message)
        {
            foreach (GameObject o in objects.ToArray())
            {
                if (o.activeInHierarchy) { o.SendMessage(message); }
            }
        }

        /// <summary>
        /// Runs frames: the clocks move a step (game time scaled by Time.timeScale, real time not),
        /// clips play on, FixedUpdate and Update go to the enabled scripts of active objects, and
        /// coroutines whose wait has passed resume.
        /// </summary>
        public static void Frame(int count = 1)
        {
            for (int i = 0; i < count; i++)
            {
                Time.time += FrameSeconds * Time.timeScale;
                Time.realtimeSinceStartup += FrameSeconds;
                List<GameObject> live = objects.FindAll(o => o.activeInHierarchy);
                foreach (GameObject o in live)
                {
                    foreach (Component c in o.components)
                    {
                        AudioSource source = c as AudioSource;
                        if (source != null) { source.Advance(FrameSeconds); }
                    }
                }
                foreach (GameObject o in live) { Call(o, "FixedUpdate", true); }
                foreach (GameObject o in live) { Call(o, "Update", true); }
                foreach (Routine routine in routines.ToArray())
                {
                    if (Time.time >= routine.resumeAt && !Resume(routine)) { routines.Remove(routine); }
                }
            }
        }

        internal static void StartCoroutine(IEnumerator body)
        {
            Routine routine = new Routine { body = body };
            if (Resume(routine)) { routines.Add(routine); }
        }

        private static bool Resume(Routine routine)
        {
            if (!routine.body.MoveNext()) { return false; }
            WaitForSeconds wait = routine.body.Current as WaitForSeconds;
            routine.resumeAt = Time.time + (wait == null ? 0f : wait.seconds);
            return true;
        }

        internal static void Call(GameObject o, string message, bool enabledOnly)
        {
            foreach (Component c in o.components.ToArray())
            {
                MonoBehaviour script = c as MonoBehaviour;
                if (script == null || (enabledOnly && !script.enabled)) { continue; }
                MethodInfo method = FindMethod(script.GetType(), message);
                if (method != null) { method.Invoke(script, BindingFlags.DoNotWrapExceptions, null, null, null); }
            }
        }

        private static MethodInfo FindMethod(Type type, string name)
        {
            Tuple<Type, string> key = Tuple.Create(type, name);
            MethodInfo method;
            if (methods.TryGetValue(key, out method)) { return method; }
            for (Type t = type; method == null && t != typeof(MonoBehaviour); t = t.BaseType)
            {
                method = t.GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly, null, Type.EmptyTypes, null);
            }
            methods[key] = method;
            return method;
        }
    }
}
