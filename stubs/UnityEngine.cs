// Plain stand-in for the Unity engine, not the engine: only the members that the scripts in src/ call,
// and Engine, the engine's part that runs them (the scene and one frame step). No gravity, collision
// detection, rendering or sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Unity
{
    // The scripts name this namespace and call nothing in it; a namespace with no type would not reach them.
    static class Empty { }
}

namespace UnityEngine
{
    public class Object
    {
        // Takes a GameObject out of the scene; a second Destroy of it does nothing.
        public static void Destroy(Object obj)
        {
            if (obj is GameObject g) Engine.scene.Remove(g);
        }
    }

    public class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        public string tag;
        public bool activeSelf { get; private set; } = true;
        public Transform transform { get; }

        public GameObject()
        {
            transform = AddComponent<Transform>();
            Engine.scene.Add(this);
        }

        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        public void SetActive(bool value) => activeSelf = value;

        // Calls the named method, where it has one, on each MonoBehaviour of this object.
        public void SendMessage(string methodName, object value)
        {
            foreach (var behaviour in components.OfType<MonoBehaviour>().ToArray()) behaviour.Call(methodName, value);
        }
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }
        public Transform transform => gameObject.transform;
        public T GetComponent<T>() => gameObject.GetComponent<T>();
    }

    public class MonoBehaviour : Component
    {
        internal bool started;

        internal void Call(string methodName, params object[] args) =>
            GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                ?.Invoke(this, BindingFlags.DoNotWrapExceptions, null, args, null);
    }

    public class Transform : Component { public Vector3 position; }

    public class Rigidbody2D : Component { public Vector2 velocity; }

    public class SpriteRenderer : Component { public Sprite sprite; }

    public class Sprite : Object { public string name; }

    // No sound: it counts the plays.
    public class AudioSource : Component
    {
        public int plays;
        public void Play() => plays++;
    }

    public class AudioListener : Component { }

    public class Collision2D { public GameObject gameObject; }

    public struct Vector2
    {
        public float x, y;
        public Vector2(float x, float y) { this.x = x; this.y = y; }
    }

    public struct Vector3
    {
        public float x, y, z;
        public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    }

    public enum KeyCode { A, D, P, S, W, Space, Joystick1Button0, Joystick1Button1, Joystick1Button9 }

    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), before = held;
        internal static IDictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => held.Contains(key) && !before.Contains(key);
        public static bool GetKeyUp(KeyCode key) => before.Contains(key) && !held.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out var value) ? value : 0f;
    }

    public static class Time
    {
        public static int frameCount { get; internal set; }
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public static class Engine
    {
        public const float frameTime = 0.02f;
        internal static readonly List<GameObject> scene = new List<GameObject>();

        public static bool InScene(GameObject gameObject) => scene.Contains(gameObject);

        // One frame: latches the keys and axes held on it, counts it, moves each Rigidbody2D by its
        // velocity, then calls Start once and Update on the behaviours of every active object in the scene.
        public static void Step(IEnumerable<KeyCode> keys, IDictionary<string, float> axes)
        {
            Input.before = Input.held;
            Input.held = new HashSet<KeyCode>(keys);
            Input.axes = axes;
            Time.frameCount++;
            var active = scene.Where(g => g.activeSelf).ToArray();
            foreach (var body in active.Select(g => g.GetComponent<Rigidbody2D>()).Where(b => b != null))
            {
                var p = body.transform.position;
                body.transform.position = new Vector3(p.x + body.velocity.x * frameTime, p.y + body.velocity.y * frameTime, p.z);
            }
            var behaviours = active.SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray();
            foreach (var behaviour in behaviours.Where(b => !b.started))
            {
                behaviour.started = true;
                behaviour.Call("Start");
            }
            foreach (var behaviour in behaviours) behaviour.Call("Update");
        }
    }
}
