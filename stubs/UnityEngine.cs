// A plain stand-in for the Unity engine: only what the game's scripts and the start call.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    public string name;

    public static GameObject Instantiate(GameObject original, Transform parent)
    {
        var clone = new GameObject(original.name);
        // Copies only the original's own components, shallowly, and not its child objects, which
        // Unity's Instantiate clones as well.
        clone.components.AddRange(original.components.Skip(1).Select(c => (Component)c.MemberwiseClone()));
        clone.components.ForEach(c => c.gameObject = clone);
        clone.transform.parent = parent;
        clone.transform.position = parent.position + original.transform.position;
        Engine.Send(clone.components, "Awake");
        return clone;
    }

    /// <summary>
    /// Removes the object and all under it at once and sends no message, whereas Unity destroys at
    /// the end of the frame and calls OnDisable and OnDestroy.
    /// </summary>
    public static void Destroy(GameObject obj) => Engine.objects.RemoveAll(o => o.Under(obj));
    public static void DontDestroyOnLoad(GameObject obj) => obj.kept = true;
    /// <summary>
    /// Only each object's own flag counts, so children of an inactive parent are still found,
    /// unlike in Unity.
    /// </summary>
    public static T[] FindObjectsOfType<T>() => Engine.Active().Select(o => o.GetComponent<T>()).Where(c => c != null).ToArray();
}

public class GameObject : Object
{
    public string tag;
    public bool activeSelf = true;
    public Transform transform;
    public List<Component> components = new();
    internal bool kept;

    // As in Unity, a new object joins the scene; those made before a load leave with it.
    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    /// <summary>
    /// Activating sends no OnEnable, which Unity would send.
    /// </summary>
    public void SetActive(bool value)
    {
        if (activeSelf && !value)
            Engine.Send(components, "OnDisable");
        activeSelf = value;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public Component AddComponent(Type type)
    {
        var component = (Component)Activator.CreateInstance(type);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

    internal bool Under(GameObject root) => this == root || transform.parent != null && transform.parent.gameObject.Under(root);

    public static GameObject FindGameObjectWithTag(string tag) => FindGameObjectsWithTag(tag).FirstOrDefault();
    public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.Active().Where(o => o.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject;
    internal bool started;

    public Transform transform => gameObject.transform;
    public string tag => gameObject.tag;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component
{
}

public class Transform : Component
{
    public Vector3 position;
    public Transform parent;

    public void Translate(Vector3 translation, Space relativeTo) => position = position + translation;
}

public enum Space { World }

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 Normalize(Vector3 value) => value.magnitude > 0 ? value * (1 / value.magnitude) : value;
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) => (this.x, this.y) = (x, y);

    public float magnitude => MathF.Sqrt(x * x + y * y);
    public Vector2 normalized => magnitude > 0 ? this * (1 / magnitude) : this;

    public static Vector2 operator +(Vector2 a, Vector2 b) => new Vector2(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new Vector2(a.x * d, a.y * d);
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;

    public void AddForce(Vector2 force) => velocity = velocity + force * Time.fixedDeltaTime;
}

public class Collider2D : Component
{
}

public static class Time
{
    public static float timeScale = 1;
    public static float fixedDeltaTime = 0.02f;
    /// <summary>
    /// A fixed 0.02 s per frame, scaled by timeScale, whereas Unity measures real frame time.
    /// </summary>
    public static float deltaTime => 0.02f * timeScale;
}

public enum KeyCode { Escape }

public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<KeyCode> keys = new();

    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetKeyDown(KeyCode key) => keys.Contains(key);
}

public static class Debug
{
    public static void Log(object message) => Console.WriteLine(message);
    public static void LogError(object message) => Console.Error.WriteLine(message);
}

public static class Random
{
    public static int Range(int minInclusive, int maxExclusive) => System.Random.Shared.Next(minInclusive, maxExclusive);
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;

    public void Play() => Console.WriteLine("sound: " + clip.name);
}

public static class Engine
{
    public static List<GameObject> objects = new();
    // The build settings' scenes: each makes its objects and sets their inspector values.
    public static Action[] scenes;
    public static int pending = -1, active;
    static HashSet<(Collider2D, Collider2D)> touching = new();

    public static List<GameObject> Active() => objects.Where(o => o.activeSelf).ToList();

    // Messages are found by name, private methods included.
    public static void Send(IEnumerable<Component> components, string message, params object[] args)
    {
        foreach (var c in components.ToList())
            c.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(c, args);
    }

    static void SendAll(string message) => Send(Active().SelectMany(o => o.components), message);

    // One frame of the player's loop.
    public static void Frame()
    {
        if (pending >= 0)
        {
            active = pending;
            pending = -1;
            var kept = objects.Where(o => o.kept).ToList();
            objects.RemoveAll(o => !kept.Any(o.Under));
            int before = objects.Count;
            scenes[active]();
            Send(objects.Skip(before).Where(o => o.activeSelf).SelectMany(o => o.components), "Awake");
        }
        var fresh = Active().SelectMany(o => o.components).Where(c => !c.started).ToList();
        fresh.ForEach(c => c.started = true);
        Send(fresh, "Start");
        if (Time.timeScale > 0)
        {
            // Runs FixedUpdate exactly once per frame, whereas Unity may run it zero or several
            // times per frame.
            SendAll("FixedUpdate");
            foreach (var body in Object.FindObjectsOfType<Rigidbody2D>())
                body.transform.Translate(new Vector3(body.velocity.x, body.velocity.y, 0) * Time.fixedDeltaTime, Space.World);
            Triggers();
        }
        SendAll("Update");
        Input.axes.Clear();
        Input.keys.Clear();
    }

    // Every collider is a circle of radius 0.5; a pair needs a Rigidbody2D to trigger.
    static void Triggers()
    {
        var colliders = Object.FindObjectsOfType<Collider2D>();
        foreach (var a in colliders)
        {
            foreach (var b in colliders.SkipWhile(c => c != a).Skip(1))
            {
                // No isTrigger is needed and no OnTriggerExit2D is sent, unlike in Unity.
                bool touch = (a.GetComponent<Rigidbody2D>() ?? b.GetComponent<Rigidbody2D>()) != null
                    && (a.transform.position - b.transform.position).magnitude < 1;
                if (!touch)
                    touching.Remove((a, b));
                else if (touching.Add((a, b)))
                {
                    Send(a.gameObject.components, "OnTriggerEnter2D", b);
                    Send(b.gameObject.components, "OnTriggerEnter2D", a);
                }
            }
        }
    }
}
