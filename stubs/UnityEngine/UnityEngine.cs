// A plain stand-in for the Unity engine, written from the calls of the scripts in src/ and of
// the host in example/, plus Engine: the host's side. No rendering, no rigid bodies.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {

    // The copy gets member-wise copies of the original's components and joins the scene.
    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        // Only a GameObject can be copied here, and its children are not; Unity's Instantiate also
        // takes a single component and copies the whole hierarchy.
        GameObject from = (GameObject)original;
        GameObject copy = new GameObject { tag = from.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (Component component in from.components.Where(c => c != from.transform))
        {
            Component clone = (Component)component.MemberwiseClone();
            clone.gameObject = copy;
            copy.components.Add(clone);
        }
        return copy;
    }

    // Goes at the end of the frame.
    public static void Destroy(Object obj)
    {
        // Only a GameObject can be destroyed here; Unity's Destroy also takes a single component.
        Engine.doomed.Add((GameObject)obj);
    }
}

public class Component : Object {

    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class MonoBehaviour : Component {

    internal bool started;
}

public class GameObject : Object {

    public string tag = "Untagged";
    public Transform transform { get; }
    /// <summary>
    /// Objects run, collide and are found by this flag alone; in Unity, an object under an inactive
    /// parent counts as inactive too.
    /// </summary>
    public bool activeSelf { get; private set; } = true;
    internal List<Component> components = new List<Component>();

    // Joins the scene, as in the engine.
    public GameObject()
    {
        transform = AddComponent<Transform>();
        Engine.objects.Add(this);
    }

    public T AddComponent<T>() where T : Component, new()
    {
        T component = new T();
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public void SetActive(bool value) => activeSelf = value;

    public static GameObject FindGameObjectWithTag(string tag) => Engine.objects.FirstOrDefault(o => o.activeSelf && o.tag == tag);
}

public class Transform : Component {

    public Vector3 position;
    public Quaternion rotation;
    /// <summary>
    /// A plain field here: a child keeps its own position and does not follow its parent, unlike in
    /// Unity.
    /// </summary>
    public Transform parent;

    public void Translate(Vector3 translation, Space relativeTo)
    {
        position += relativeTo == Space.Self ? rotation * translation : translation;
    }

    public void Translate(float x, float y, float z) => Translate(new Vector3(x, y, z), Space.Self);

    // Turns about the vertical axis only.
    public void LookAt(Transform target)
    {
        rotation = new Quaternion { yaw = (float)Math.Atan2(target.position.x - position.x, target.position.z - position.z) };
    }
}

public enum Space { World, Self }

public struct Vector3 {

    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public static Vector3 right => new Vector3(1, 0, 0);
    public static Vector3 left => new Vector3(-1, 0, 0);
    public static Vector3 forward => new Vector3(0, 0, 1);
    public static Vector3 back => new Vector3(0, 0, -1);

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static float Dot(Vector3 a, Vector3 b) => a.x * b.x + a.y * b.y + a.z * b.z;

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

// A turn about the vertical axis only, in radians from forward towards right.
public struct Quaternion {

    internal float yaw;

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        float sin = (float)Math.Sin(q.yaw), cos = (float)Math.Cos(q.yaw);
        return new Vector3(v.x * cos + v.z * sin, v.y, v.z * cos - v.x * sin);
    }
}

public static class Time {

    public static float deltaTime;
    public static float time;
}

public enum KeyCode { A, D, S, W }

public static class Input {

    // Set by the host.
    public static HashSet<KeyCode> held = new HashSet<KeyCode>();
    public static Vector3 mousePosition;
    internal static bool down, up;

    public static bool GetKey(KeyCode key) => held.Contains(key);

    public static bool GetMouseButtonDown(int button) => button == 0 && down;
}

public static class Debug {

    public static void Log(object message) => Console.WriteLine(message);
}

public static class Random {

    static System.Random generator = new System.Random();

    public static int Range(int min, int max) => generator.Next(min, max);
}

public static class Application {

    // The host stops stepping.
    public static void Quit() => Engine.quit = true;

    // The scene is replaced at the end of the frame.
    public static void LoadLevel(string name) => Engine.next = name;
}

public class Collision {

    public GameObject gameObject;
}

// A sphere about its object's position.
public class Collider : Component {

    public float radius = 0.5f;
}

public struct Ray {

    public Vector3 origin, direction;
}

public struct RaycastHit {

    public Collider collider;
}

public static class Physics {

    // The nearest active collider along the ray, whose direction has length one.
    public static bool Raycast(Ray ray, out RaycastHit hitInfo)
    {
        hitInfo = new RaycastHit();
        float nearest = float.MaxValue;
        foreach (Collider c in Engine.Active<Collider>())
        {
            Vector3 to = c.transform.position - ray.origin;
            float along = Vector3.Dot(to, ray.direction);
            float aside = Vector3.Dot(to, to) - along * along;
            float distance = along - (float)Math.Sqrt(c.radius * c.radius - aside);
            if (along > 0 && aside <= c.radius * c.radius && distance < nearest)
            {
                nearest = distance;
                hitInfo.collider = c;
            }
        }
        return hitInfo.collider != null;
    }
}

// Looks straight down: a screen point (x, y) lies over the world point (x, z) from the camera.
public class Camera : Component {

    public Ray ScreenPointToRay(Vector3 pos) => new Ray { origin = transform.position + new Vector3(pos.x, 0, pos.y), direction = new Vector3(0, -1, 0) };
}

public class Animator : Component {

    // The state it was last told to play.
    public string state;

    public void Play(string stateName)
    {
        state = stateName;
    }
}

public struct Color {

    public float r, g, b, a;

    public Color(float r, float g, float b, float a)
    {
        this.r = r;
        this.g = g;
        this.b = b;
        this.a = a;
    }
}

public class Material {

    public Color color;
}

public class Renderer : Component {

    public Material material = new Material();
}

public class TextMesh : Component {

    public string text;
}

public class SerializeField : Attribute { }

public class RequireComponent : Attribute {

    /// <summary>
    /// The argument is ignored, so AddComponent adds nothing more; Unity adds the required
    /// component to the object.
    /// </summary>
    public RequireComponent(Type requiredComponent) { }
}

// The host's side: the registered scenes, the scene's objects, the frames, contacts and clicks.
public static class Engine {

    public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
    public static List<GameObject> objects = new List<GameObject>();
    public static string scene;
    public const float frameTime = 0.02f;
    public static bool quit;
    internal static string next;
    internal static List<GameObject> doomed = new List<GameObject>();
    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    // Replaces the scene with the one registered under name.
    public static void Load(string name)
    {
        objects.Clear();
        scene = name;
        scenes[name]();
    }

    public static void Step()
    {
        Time.deltaTime = frameTime;
        Time.time += frameTime;
        GameObject[] live = objects.ToArray();
        foreach (MonoBehaviour b in Behaviours(live).Where(b => !b.started).ToList())
        {
            b.started = true;
            Send(b, "Start");
        }
        Send(live, "FixedUpdate");
        Touch();
        if (Input.up)
        {
            Input.up = false;
            // The message goes to whatever is under the release point; Unity sends OnMouseUp to
            // the object the button went down on, wherever it is released.
            if (Physics.Raycast(Active<Camera>().First().ScreenPointToRay(Input.mousePosition), out RaycastHit hit))
            {
                Send(new[] { hit.collider.gameObject }, "OnMouseUp");
            }
        }
        Send(live, "Update");
        objects.RemoveAll(doomed.Contains);
        doomed.Clear();
        if (next != null)
        {
            string name = next;
            next = null;
            if (scenes.ContainsKey(name))
            {
                Load(name);
            }
            else
            {
                Debug.Log("Scene '" + name + "' is not registered, so it is not loaded.");
            }
        }
    }

    public static void Run(float seconds)
    {
        for (int i = 0; i < Math.Round(seconds / frameTime); i++)
        {
            Step();
        }
    }

    // The button is down for one frame, then released over what the scene's camera sees there.
    public static void Click(Vector3 screenPoint)
    {
        Input.mousePosition = screenPoint;
        Input.down = true;
        Step();
        Input.down = false;
        Input.up = true;
        Step();
    }

    internal static IEnumerable<T> Active<T>() => objects.Where(o => o.activeSelf).Select(o => o.GetComponent<T>()).Where(c => c != null);

    // Colliders that come to overlap tell the behaviours on each side once, until they part.
    static void Touch()
    {
        HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
        Collider[] colliders = Active<Collider>().ToArray();
        foreach (Collider a in colliders)
        {
            foreach (Collider b in colliders)
            {
                Vector3 gap = a.transform.position - b.transform.position;
                float reach = a.radius + b.radius;
                // Any two overlapping colliders report contact here; Unity sends OnCollisionEnter
                // only when a rigidbody takes part.
                if (a != b && Vector3.Dot(gap, gap) < reach * reach && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Send(new[] { a.gameObject }, "OnCollisionEnter", new Collision { gameObject = b.gameObject });
                }
            }
        }
        touching = now;
    }

    static IEnumerable<MonoBehaviour> Behaviours(IEnumerable<GameObject> list) => list.Where(o => o.activeSelf).SelectMany(o => o.components.OfType<MonoBehaviour>());

    static void Send(IEnumerable<GameObject> list, string message, params object[] args)
    {
        foreach (MonoBehaviour b in Behaviours(list))
        {
            Send(b, message, args);
        }
    }

    // Messages are found by name, as they are private.
    static void Send(MonoBehaviour b, string message, params object[] args)
    {
        b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(b, BindingFlags.DoNotWrapExceptions, null, args, null);
    }
}
