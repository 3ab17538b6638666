// Stand-in for the Unity engine: the members Program's scripts call, and a plain frame loop that the host drives.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector2
{
    public float x, y;

    public static Vector2 operator *(Vector2 a, float d) => new Vector2 { x = a.x * d, y = a.y * d };

    public static implicit operator Vector3(Vector2 v) => new Vector3(v.x, v.y, 0f);
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z)
    {
        this.x = x;
        this.y = y;
        this.z = z;
    }

    public float magnitude => MathF.Sqrt(x * x + y * y + z * z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);

    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1f;

    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);

    public static Vector3 operator *(float d, Vector3 a) => a * d;

    public void Normalize() => this = magnitude > 1e-5f ? this * (1f / magnitude) : new Vector3();

    public static float Angle(Vector3 from, Vector3 to)
    {
        float m = from.magnitude * to.magnitude;
        return m < 1e-10f ? 0f : MathF.Acos(Math.Clamp((from.x * to.x + from.y * to.y + from.z * to.z) / m, -1f, 1f)) * 180f / MathF.PI;
    }

    public override string ToString() => $"({x:0.0}, {y:0.0}, {z:0.0})";
}

public struct Quaternion
{
    public static Quaternion identity => new Quaternion();
}

public struct Color
{
    public float r, g, b, a;

    public static Color white => new Color { r = 1f, g = 1f, b = 1f, a = 1f };
}

public struct Rect
{
    public float x, y, width, height;

    public Rect(float x, float y, float width, float height)
    {
        this.x = x;
        this.y = y;
        this.width = width;
        this.height = height;
    }

    public override string ToString() => $"at {x},{y} {width}x{height}";
}

public enum RigidbodyConstraints
{
    None,
    FreezePositionY
}

public class Object
{
    public string name;

    /// <summary>
    /// This cast to GameObject means passing a component throws InvalidCastException here, whereas
    /// Unity removes just that component. The object leaves the scene at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj) => Application.dead.Add((GameObject) obj);

    public static void DontDestroyOnLoad(Object target) => Application.kept.Add((GameObject) target);

    public static Object Instantiate(Object original) => Instantiate(original, ((GameObject) original).transform.position, Quaternion.identity);

    public static Object Instantiate(Object original, Vector3 position, Quaternion rotation)
    {
        var source = (GameObject) original;
        var clone = new GameObject(source.name + "(Clone)", source.components.Skip(1).Select(c => c.GetType()).ToArray());
        for (int i = 0; i < clone.components.Count; i++)
        {
            foreach (var field in source.components[i].GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                field.SetValue(clone.components[i], field.GetValue(source.components[i]));
            }
        }
        clone.transform.position = position;
        Application.Enter(clone);
        return clone;
    }
}

public class GameObject : Object
{
    public List<Component> components = new List<Component>();

    public GameObject(string name, params Type[] components)
    {
        this.name = name;
        AddComponent(typeof (Transform));
        foreach (var type in components)
        {
            AddComponent(type);
        }
    }

    public Transform transform => GetComponent<Transform>();

    public Rigidbody rigidbody => GetComponent<Rigidbody>();

    public Collider collider => GetComponent<Collider>();

    public Renderer renderer => GetComponent<Renderer>();

    /// <summary>
    /// Unlike Unity, adding a component here sends no Awake.
    /// </summary>
    public Component AddComponent(Type componentType)
    {
        var component = (Component) Activator.CreateInstance(componentType);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    public static GameObject Find(string name) => Application.scene.FirstOrDefault(o => o.name == name);
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }

    public Transform transform => gameObject.transform;

    public Rigidbody rigidbody => gameObject.rigidbody;

    public Collider collider => gameObject.collider;

    public Renderer renderer => gameObject.renderer;
}

public class Transform : Component
{
    public Vector3 position, eulerAngles;

    /// <summary>
    /// Rotate only adds to the Euler angles, where Unity composes the rotation.
    /// </summary>
    public void Rotate(Vector3 eulers) => eulerAngles += eulers;
}

public class Rigidbody : Component
{
    public Vector3 velocity;

    public RigidbodyConstraints constraints;

    public Vector3 position => transform.position;
}

public class Collider : Component
{
    /// <summary>
    /// Each collider is an axis-aligned box of this full size, and rotation is ignored. Unity's
    /// base Collider has no size.
    /// </summary>
    public Vector3 size = new Vector3(1f, 1f, 1f);
}

public class Renderer : Component
{
    public bool enabled = true;
}

public class Camera : Component
{
    public Vector3 ScreenToWorldPoint(Vector3 position)
    {
        // The camera's rotation and field of view are ignored. It is taken to look straight down
        // with a 60-degree vertical view, using mouse z as depth and mapping screen y to world z.
        // Unity uses the camera's actual transform and field of view.
        float scale = position.z * MathF.Tan(MathF.PI / 6f) / (Screen.height / 2f);
        return transform.position + new Vector3((position.x - Screen.width / 2f) * scale, -position.z, (position.y - Screen.height / 2f) * scale);
    }
}

public class AudioClip : Object
{
}

public class AudioSource : Component
{
    public AudioClip clip;

    public bool loop, playOnAwake, isPlaying;

    public void Play()
    {
        isPlaying = true;
        Console.WriteLine("AudioSource plays " + clip.name + (loop ? ", looping" : ""));
    }
}

public class GUIStyle
{
}

public class WaitForSeconds
{
    public float seconds;

    public WaitForSeconds(float seconds)
    {
        this.seconds = seconds;
    }
}

public class MonoBehaviour : Component
{
    internal bool started;

    public void InvokeRepeating(string methodName, float time, float repeatRate) =>
        Application.timers.Add(new Application.Timer { owner = this, name = methodName, due = Time.time + time, rate = repeatRate });

    public void CancelInvoke(string methodName) => Application.timers.RemoveAll(t => t.owner == this && t.name == methodName);

    public void StartCoroutine(IEnumerator routine) => Application.Resume(new Application.Timer { owner = this, routine = routine });

    public static void print(object message) => Console.WriteLine(message);
}

public static class Time
{
    public static float timeScale = 1f, time;
}

public static class Screen
{
    public static int width = 1024, height = 768;
}

public static class Input
{
    public static Dictionary<string, float> axes = new Dictionary<string, float>();

    public static HashSet<string> held = new HashSet<string>(), wasHeld = new HashSet<string>();

    public static bool mouse, click;

    public static Vector3 mousePosition;

    /// <summary>
    /// An axis that was never set gives 0 here, where Unity throws for an undefined axis. Values
    /// come unsmoothed from the host.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);

    public static bool GetButton(string buttonName) => held.Contains(buttonName);

    public static bool GetButtonUp(string buttonName) => wasHeld.Contains(buttonName) && !held.Contains(buttonName);

    public static bool GetMouseButton(int button) => button == 0 && mouse;
}

public static class GUI
{
    public static Color backgroundColor, contentColor;

    public static List<string> drawn = new List<string>();

    public static void Label(Rect position, string text) => drawn.Add("Label \"" + text + "\" " + position);

    public static void Box(Rect position, string text) => drawn.Add("Box \"" + text + "\" " + position);

    public static void Box(Rect position, string text, GUIStyle style) => Box(position, text);

    /// <summary>
    /// Returns true on the frame Input.click is set with the pointer inside the Rect, not on mouse
    /// release as in Unity.
    /// </summary>
    public static bool Button(Rect position, string text)
    {
        drawn.Add("Button \"" + text + "\" " + position);
        float x = Input.mousePosition.x, y = Screen.height - Input.mousePosition.y;
        return Input.click && x >= position.x && x < position.x + position.width && y >= position.y && y < position.y + position.height;
    }
}

public static class Physics
{
    public static void IgnoreCollision(Collider collider1, Collider collider2) => Application.ignored.Add((collider1, collider2));
}

public static class Random
{
    static System.Random random = new System.Random();

    public static void InitState(int seed) => random = new System.Random(seed);

    /// <summary>
    /// Max is excluded here, while Unity's float Range can return max.
    /// </summary>
    public static float Range(float min, float max) => min + (float) random.NextDouble() * (max - min);

    public static int Range(int min, int max) => random.Next(min, max);

    public static Vector2 insideUnitCircle
    {
        get
        {
            float angle = Range(0f, 2f * MathF.PI), radius = MathF.Sqrt(Range(0f, 1f));
            return new Vector2 { x = radius * MathF.Cos(angle), y = radius * MathF.Sin(angle) };
        }
    }
}

public static class Application
{
    internal class Timer
    {
        public MonoBehaviour owner;
        public string name;
        public IEnumerator routine;
        public float due, rate;
    }

    public static int loadedLevel;

    public static bool hasQuit;

    public static List<GameObject> scene = new List<GameObject>();

    static Func<int, GameObject[]> levels;

    static int loading = -1;

    internal static HashSet<GameObject> dead = new HashSet<GameObject>(), kept = new HashSet<GameObject>();

    internal static List<Timer> timers = new List<Timer>();

    internal static HashSet<(Collider, Collider)> ignored = new HashSet<(Collider, Collider)>();

    static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

    public static void LoadLevel(int index) => loading = index;

    public static void Quit() => hasQuit = true;

    public static void Open(Func<int, GameObject[]> builder, int index)
    {
        levels = builder;
        kept.Clear();
        hasQuit = false;
        Time.timeScale = 1f;
        LoadLevel(index);
        EndFrame();
    }

    public static void Frame()
    {
        float deltaTime = 0.02f * Time.timeScale;
        Time.time += deltaTime;
        foreach (var body in scene.Select(o => o.rigidbody).Where(r => r != null))
        {
            var velocity = body.velocity;
            if (body.constraints == RigidbodyConstraints.FreezePositionY)
            {
                velocity.y = 0f;
            }
            // Bodies move by velocity alone, with no gravity and no collision response, unlike
            // Unity's default Rigidbody.
            body.transform.position += velocity * deltaTime;
        }
        Triggers();
        foreach (var behaviour in Behaviours())
        {
            if (!behaviour.started)
            {
                behaviour.started = true;
                Send(behaviour, "Start");
            }
            Send(behaviour, "Update");
        }
        for (Timer timer; (timer = timers.Where(t => t.due <= Time.time).OrderBy(t => t.due).FirstOrDefault()) != null;)
        {
            if (timer.routine != null)
            {
                Resume(timer);
            }
            else
            {
                timer.due += timer.rate;
                Send(timer.owner, timer.name);
            }
        }
        GUI.drawn.Clear();
        foreach (var behaviour in Behaviours())
        {
            Send(behaviour, "OnGUI");
        }
        EndFrame();
        Input.wasHeld = new HashSet<string>(Input.held);
    }

    static void EndFrame()
    {
        if (loading >= 0)
        {
            dead.UnionWith(scene.Except(kept));
        }
        scene.RemoveAll(dead.Contains);
        timers.RemoveAll(t => dead.Contains(t.owner.gameObject));
        dead.Clear();
        if (loading >= 0)
        {
            loadedLevel = loading;
            loading = -1;
            var made = levels(loadedLevel);
            scene.AddRange(made);
            foreach (var o in made)
            {
                Send(o, "Awake");
            }
        }
    }

    internal static void Enter(GameObject o)
    {
        scene.Add(o);
        Send(o, "Awake");
    }

    internal static void Resume(Timer timer)
    {
        timers.Remove(timer);
        if (timer.routine.MoveNext())
        {
            // Anything yielded other than WaitForSeconds throws here, where Unity waits one frame
            // on null.
            timer.due = Time.time + ((WaitForSeconds) timer.routine.Current).seconds;
            timers.Add(timer);
        }
    }

    static List<MonoBehaviour> Behaviours() => scene.SelectMany(o => o.components.OfType<MonoBehaviour>()).ToList();

    static void Send(GameObject o, string message, params object[] args)
    {
        foreach (var behaviour in o.components.OfType<MonoBehaviour>().ToList())
        {
            Send(behaviour, message, args);
        }
    }

    static void Send(MonoBehaviour behaviour, string message, params object[] args)
    {
        var method = behaviour.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
        if (method?.Invoke(behaviour, args) is IEnumerator routine)
        {
            behaviour.StartCoroutine(routine);
        }
    }

    static void Triggers()
    {
        // Every overlapping pair counts as a trigger whatever its isTrigger setting, and only
        // OnTriggerEnter is sent, never Stay or Exit.
        var colliders = scene.Select(o => o.collider).Where(c => c != null).ToList();
        var now = new HashSet<(Collider, Collider)>();
        for (int i = 0; i < colliders.Count; i++)
        {
            for (int j = i + 1; j < colliders.Count; j++)
            {
                Collider a = colliders[i], b = colliders[j];
                Vector3 d = a.transform.position - b.transform.position, reach = (a.size + b.size) * 0.5f;
                if ((a.rigidbody ?? b.rigidbody) != null && !ignored.Contains((a, b)) && !ignored.Contains((b, a))
                    && Math.Abs(d.x) < reach.x && Math.Abs(d.y) < reach.y && Math.Abs(d.z) < reach.z)
                {
                    now.Add((a, b));
                }
            }
        }
        foreach (var (a, b) in now.Except(touching).ToList())
        {
            Send(a.gameObject, "OnTriggerEnter", b);
            Send(b.gameObject, "OnTriggerEnter", a);
        }
        touching = now;
    }
}
