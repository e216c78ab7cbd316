// Plain stand-in for the Unity engine (namespace UnityEngine), the scripts' host, which cannot run
// here: scene objects and the components the scripts use. Nothing is drawn and no sound is heard;
// components hold what the scripts set and read. Engine.cs beside it plays the scene.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
    public struct Vector3
    {
        public float x;
        public float y;
        public float z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "({0}, {1}, {2})", x, y, z);
        }
    }

    public struct Color
    {
        public float r;
        public float g;
        public float b;
        public float a;

        public Color(float r, float g, float b, float a)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            return string.Format(CultureInfo.InvariantCulture, "RGBA({0}, {1}, {2}, {3})", r, g, b, a);
        }
    }

    /// <summary>
    /// An object of the scene. Creating one puts it into the scene that Engine plays.
    /// </summary>
    public class GameObject
    {
        public string name;
        public readonly Transform transform;
        internal readonly List<Component> components = new List<Component>();
        private bool active = true;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            Engine.objects.Add(this);
        }

        public bool activeInHierarchy
        {
            get { return active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
        }

        public void SetActive(bool value)
        {
            active = value;
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        public Component GetComponent(Type type)
        {
            foreach (Component component in components)
            {
                if (type.IsInstanceOfType(component)) { return component; }
            }
            return null;
        }

        /// <summary>
        /// Calls the method of that name, private ones included, on every script of this object.
        /// </summary>
        public void SendMessage(string methodName)
        {
            Engine.Call(this, methodName, false);
        }

        /// <summary>
        /// The first active object of the scene with that name, or null.
        /// </summary>
        public static GameObject Find(string name)
        {
            return Engine.objects.Find(o => o.name == name && o.activeInHierarchy);
        }
    }

    public class Component
    {
        public GameObject gameObject { get; internal set; }

        public Transform transform { get { return gameObject.transform; } }
        public AudioSource audio { get { return GetComponent<AudioSource>(); } }
        public Renderer renderer { get { return GetComponent<Renderer>(); } }
        public Collider collider { get { return GetComponent<Collider>(); } }

        public T GetComponent<T>() where T : Component
        {
            return gameObject.GetComponent<T>();
        }

        public Component GetComponent(Type type)
        {
            return gameObject.GetComponent(type);
        }
    }

    public class Behaviour : Component
    {
        public bool enabled = true;
    }

    public class MonoBehaviour : Behaviour
    {
        /// <summary>
        /// Runs the routine up to its first yield now; Engine resumes it on later frames.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Engine.StartCoroutine(routine);
        }
    }

    /// <summary>
    /// Positions are kept as set: moving a parent does not move its children.
    /// </summary>
    public class Transform : Component
    {
        private readonly List<Transform> children = new List<Transform>();
        private Transform parentTransform;

        public Vector3 position { get; set; }
        public Vector3 localScale { get; set; } = new Vector3(1f, 1f, 1f);

        public Transform parent
        {
            get { return parentTransform; }
            set
            {
                if (parentTransform != null) { parentTransform.children.Remove(this); }
                parentTransform = value;
                if (value != null) { value.children.Add(this); }
            }
        }

        public Transform FindChild(string name)
        {
            return children.Find(child => child.gameObject.name == name);
        }
    }

    public class Camera : Behaviour
    {
        /// <summary>
        /// The scene's first camera.
        /// </summary>
        public static Camera mainCamera
        {
            get
            {
                foreach (GameObject o in Engine.objects)
                {
                    Camera camera = o.GetComponent<Camera>();
                    if (camera != null) { return camera; }
                }
                return null;
            }
        }
    }

    public class Renderer : Behaviour
    {
    }

    public class Collider : Behaviour
    {
    }

    public enum PlayMode
    {
        StopSameLayer,
        StopAll
    }

    public class AnimationState
    {
        public float normalizedTime;
        public float length { get; internal set; }
    }

    /// <summary>
    /// Holds named clips and which one plays; the stand-in does not move anything by itself.
    /// </summary>
    public class Animation : Behaviour
    {
        private readonly Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
        private AnimationState playing;

        public bool isPlaying { get { return playing != null; } }

        public AnimationState this[string name]
        {
            get { return states[name]; }
        }

        /// <summary>
        /// For the host: gives the component a clip, as the scene would.
        /// </summary>
        public void AddClip(string name, float length)
        {
            states[name] = new AnimationState { length = length };
        }

        public bool Play(string name)
        {
            return Play(name, PlayMode.StopSameLayer);
        }

        public bool Play(string name, PlayMode mode)
        {
            Debug.Log(gameObject.name + ": Animation.Play(" + name + ", " + mode + ")");
            return states.TryGetValue(name, out playing);
        }

        public void Stop()
        {
            if (playing != null) { playing.normalizedTime = 0f; }
            playing = null;
        }
    }

    public class AudioClip
    {
        public string name { get; private set; }
        public float length { get; private set; }

        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }
    }

    /// <summary>
    /// A clip plays for its length in real time, then stops; time tells how far it has got.
    /// </summary>
    public class AudioSource : Behaviour
    {
        public AudioClip clip;
        public float time;

        public bool isPlaying { get; private set; }

        public void Play()
        {
            Debug.Log(gameObject.name + ": AudioSource.Play(" + (clip == null ? "no clip" : clip.name) + ")");
            time = 0f;
            isPlaying = true;
        }

        public void Stop()
        {
            time = 0f;
            isPlaying = false;
        }

        public void PlayOneShot(AudioClip oneShot)
        {
            Debug.Log(gameObject.name + ": AudioSource.PlayOneShot(" + oneShot.name + ")");
        }

        internal void Advance(float seconds)
        {
            if (!isPlaying || clip == null) { return; }
            time += seconds;
            if (time >= clip.length) { Stop(); }
        }
    }

    public class WaitForSeconds
    {
        public readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class RequireComponent : Attribute
    {
        public RequireComponent(Type type)
        {
        }
    }

    [AttributeUsage(AttributeTargets.Class)]
    public class AddComponentMenu : Attribute
    {
        public AddComponentMenu(string menuName)
        {
        }
    }
}
