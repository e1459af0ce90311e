// Engine stand-in, not the engine: the UnityEngine members that the scripts in src/, the scene
// builder, the player and the tests call, written from those calls. No rendering, assets, physics
// or sound.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute { }

    public class Object
    {
        public string name { get; set; }
    }

    /// <summary>A blank placeholder: only its name.</summary>
    public class Sprite : Object { }

    public class GameObject : Object
    {
        static int created;
        internal readonly int id = ++created;
        internal GameObject parent;
        internal readonly List<GameObject> children = new();
        internal readonly List<Component> components = new();

        public GameObject(string name)
        {
            this.name = name;
            // Every object gets a RectTransform, even outside a canvas; in Unity, new GameObject
            // gets a plain Transform.
            AddComponent<RectTransform>();
        }

        public bool activeSelf { get; private set; } = true;
        public bool activeInHierarchy => activeSelf && (parent == null || parent.activeInHierarchy);
        public GameObject gameObject => this;
        public RectTransform transform => GetComponent<RectTransform>();

        public void SetActive(bool value)
        {
            if (activeSelf == value) return;
            activeSelf = value;
            Player.Current?.Refresh();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            var component = (Component)Activator.CreateInstance(type);
            component.gameObject = this;
            components.Add(component);
            return component;
        }

        public Component GetComponent(Type type) => components.FirstOrDefault(type.IsInstanceOfType);
        public T GetComponent<T>() where T : class => components.OfType<T>().FirstOrDefault();
        public T[] GetComponents<T>() where T : class => components.OfType<T>().ToArray();
        public T GetComponentInChildren<T>() where T : class =>
            GetComponent<T>() ?? children.Select(c => c.GetComponentInChildren<T>()).FirstOrDefault(c => c != null);
        public T GetComponentInParent<T>() where T : class => GetComponent<T>() ?? parent?.GetComponentInParent<T>();
    }

    public class Component : Object
    {
        static int added;
        internal readonly int order = ++added;
        public GameObject gameObject { get; internal set; }
        public T GetComponent<T>() where T : class => gameObject.GetComponent<T>();
        public T GetComponentInChildren<T>() where T : class => gameObject.GetComponentInChildren<T>();
    }

    /// <summary>Every object's transform.</summary>
    public class RectTransform : Component
    {
        public Vector2 offsetMin, offsetMax, anchoredPosition;

        public void SetParent(RectTransform parent)
        {
            gameObject.parent?.children.Remove(gameObject);
            gameObject.parent = parent?.gameObject;
            parent?.gameObject.children.Add(gameObject);
        }
    }

    public class MonoBehaviour : Component
    {
        internal bool awake, isEnabled, started;
        /// <summary>
        /// Returns nothing; Unity's StartCoroutine returns a Coroutine handle.
        /// </summary>
        public void StartCoroutine(IEnumerator routine) => Player.Current.StartCoroutine(routine, this);
    }

    /// <summary>Remembers the state it was last told to play.</summary>
    public class Animator : Component
    {
        internal string state;
        public void Play(string stateName) => state = stateName;
    }

    public class WaitForSeconds
    {
        internal readonly float seconds;
        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
        public static implicit operator Vector2(Vector3 v) => new Vector2(v.x, v.y);
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public struct Color
    {
        public float r, g, b, a;
        public Color(float r, float g, float b, float a = 1) { this.r = r; this.g = g; this.b = b; this.a = a; }
        public static Color white => new Color(1, 1, 1);
    }

    public static class Mathf
    {
        public static int FloorToInt(float f) => (int)Math.Floor(f);
        public static int RoundToInt(float f) => (int)Math.Round(f);
        public static float Abs(float f) => Math.Abs(f);
    }

    public static class Time
    {
        /// <summary>The player's frames are 1/50 s of game time.</summary>
        public static float deltaTime => 1f / 50;
    }

    public enum FullScreenMode { FullScreenWindow }

    public static class Screen
    {
        public static int width, height;
        public static bool fullScreen;
        public static FullScreenMode fullScreenMode;
    }

    public enum KeyCode { Return, Escape }

    /// <summary>Set by the player for the frames of each command.</summary>
    public static class Input
    {
        internal static KeyCode? keyDown, keyUp;
        internal static bool mouseDown, mouseUp;
        public static Vector3 mousePosition { get; internal set; }
        public static bool GetKeyDown(KeyCode key) => keyDown == key;
        public static bool GetKeyUp(KeyCode key) => keyUp == key;
        public static bool GetMouseButtonDown(int button) => button == 0 && mouseDown;
        public static bool GetMouseButtonUp(int button) => button == 0 && mouseUp;
    }

    public static class Debug
    {
        /// <summary>The program's log is standard error.</summary>
        public static void Log(object message) => Console.Error.WriteLine(message);
    }

    public static class Application
    {
        /// <summary>
        /// Only sets a flag, so the player's Run stops reading commands after the current one;
        /// Unity closes the application.
        /// </summary>
        public static void Quit() => Player.Current.quit = true;
    }
}

namespace UnityEngine.SceneManagement
{
    /// <summary>Holds the namespace that HomeScreen names; nothing in it is called.</summary>
    public static class SceneManager { }
}
