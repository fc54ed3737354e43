// A stand-in for the Unity engine, which can't be had here: only what the game's scripts, its
// scenes and the terminal start call, plus Player.Frame, which runs one frame.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public class Component
    {
        public GameObject gameObject;
        public Transform transform => gameObject.transform;

        public T GetComponent<T>()
        {
            return gameObject.GetComponent<T>();
        }

        // Calls a method without parameters by name, private ones included, as the engine does.
        internal void Call(string methodName)
        {
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            GetType().GetMethod(methodName, flags, null, Type.EmptyTypes, null)?.Invoke(this, null);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        public void Invoke(string methodName, float time)
        {
            Player.invokes.Add((Player.time + time, this, methodName));
        }
    }

    public class GameObject
    {
        // The loaded scene's objects, in the order they were made.
        internal static List<GameObject> scene = new List<GameObject>();
        private List<Component> components = new List<Component>();
        public string name;
        public Transform transform;

        public GameObject(string name)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T();
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public T GetComponent<T>()
        {
            return components.OfType<T>().FirstOrDefault();
        }

        /// <summary>
        /// Components without the method are skipped silently in this stub, while Unity's
        /// SendMessage reports an error when no receiver is found.
        /// </summary>
        public void SendMessage(string methodName)
        {
            foreach (Component component in components)
            {
                component.Call(methodName);
            }
        }

        public static GameObject Find(string name)
        {
            return scene.Find(o => o.name == name);
        }

        /// <summary>
        /// Results come in creation order here; Unity does not promise an order.
        /// </summary>
        public static T[] FindObjectsOfType<T>()
        {
            return scene.SelectMany(o => o.components.OfType<T>()).ToArray();
        }
    }

    public class Transform : Component
    {
        private List<Transform> children = new List<Transform>();

        public Transform GetChild(int index)
        {
            return children[index];
        }

        /// <summary>
        /// The old parent keeps this child in this stub, while Unity's SetParent removes it from
        /// its old parent.
        /// </summary>
        public void SetParent(Transform parent)
        {
            parent.children.Add(this);
        }
    }

    /// <summary>
    /// Unity's Color also has an alpha component, which this stub leaves out.
    /// </summary>
    public record struct Color(float r, float g, float b)
    {
        public static Color white => new Color(1, 1, 1);
        public static Color black => new Color(0, 0, 0);
        public static Color red => new Color(1, 0, 0);
    }

    public class SpriteRenderer : Component
    {
        public Color color;
    }

    public class AudioClip
    {
        public string name;
    }

    // There is no sound device: playing writes the clip's name to standard output.
    public class AudioSource : Component
    {
        public AudioClip clip;
        public float pitch;

        public void Play()
        {
            Console.WriteLine(clip.name);
        }
    }

    public static class Time
    {
        public static float deltaTime { get; internal set; }
    }

    public static class Random
    {
        private static System.Random random = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return random.Next(minInclusive, maxExclusive);
        }
    }

    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }
    }

    // Each frame loads the scene asked for, starts new scripts, updates all, then runs due Invokes.
    public static class Player
    {
        internal static double time;
        internal static List<(double due, MonoBehaviour target, string methodName)> invokes = new List<(double, MonoBehaviour, string)>();

        public static void Frame(float seconds)
        {
            if (SceneManager.next != null)
            {
                GameObject.scene.Clear();
                invokes.Clear();
                SceneManager.build(SceneManager.next);
                SceneManager.next = null;
            }
            Time.deltaTime = seconds;
            time += seconds;
            MonoBehaviour[] scripts = GameObject.FindObjectsOfType<MonoBehaviour>();
            foreach (MonoBehaviour script in scripts.Where(s => !s.started))
            {
                script.started = true;
                script.Call("Start");
            }
            foreach (MonoBehaviour script in scripts)
            {
                script.Call("Update");
            }
            foreach (var invoke in invokes.Where(i => i.due <= time).ToList())
            {
                invokes.Remove(invoke);
                invoke.target.Call(invoke.methodName);
            }
        }
    }
}

namespace UnityEngine.Events
{
    public delegate void UnityAction();

    public class UnityEvent
    {
        private UnityAction listeners;

        public void AddListener(UnityAction call)
        {
            listeners += call;
        }

        public void Invoke()
        {
            listeners?.Invoke();
        }
    }
}

namespace UnityEngine.UI
{
    public class Text : Component
    {
        public string text;
    }

    public class Slider : Component
    {
        private float current;
        public float minValue;
        /// <summary>
        /// Changing minValue or maxValue here leaves the stored value as it is, while Unity's
        /// Slider clamps it again.
        /// </summary>
        public float maxValue = 1;

        public float value
        {
            get { return current; }
            set { current = Math.Clamp(value, minValue, maxValue); }
        }
    }

    public class Button : Component
    {
        public Events.UnityEvent onClick = new Events.UnityEvent();
    }
}

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        // Builds a scene by name in place of Unity's scene files; the start hands it in.
        public static Action<string> build;
        internal static string next;

        // Takes effect at the start of the next frame.
        public static void LoadScene(string sceneName)
        {
            next = sceneName;
        }
    }
}
