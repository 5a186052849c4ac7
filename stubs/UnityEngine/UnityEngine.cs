// A plain stand-in for the Unity engine, not the engine: only what the game's scripts call, and the frame loop that the Unity player runs.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new Vector3(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
}

public struct Quaternion
{
    Numerics.Quaternion value;

    public static Quaternion identity => new Quaternion { value = Numerics.Quaternion.Identity };

    public static Quaternion AngleAxis(float angle, Vector3 axis)
    {
        Numerics.Vector3 normal = Numerics.Vector3.Normalize(new Numerics.Vector3(axis.x, axis.y, axis.z));
        return new Quaternion { value = Numerics.Quaternion.CreateFromAxisAngle(normal, angle * MathF.PI / 180) };
    }

    public static Quaternion Euler(float x, float y, float z)
    {
        return new Quaternion { value = Numerics.Quaternion.CreateFromYawPitchRoll(y * MathF.PI / 180, x * MathF.PI / 180, z * MathF.PI / 180) };
    }

    public static Quaternion operator *(Quaternion a, Quaternion b) => new Quaternion { value = a.value * b.value };

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        Numerics.Vector3 turned = Numerics.Vector3.Transform(new Numerics.Vector3(v.x, v.y, v.z), q.value);
        return new Vector3(turned.X, turned.Y, turned.Z);
    }
}

public struct Rect
{
    /// <summary>
    /// The arguments are ignored in this stub; a Unity Rect stores its position and size.
    /// </summary>
    public Rect(float x, float y, float width, float height)
    {
    }
}

public enum KeyCode
{
    W, A, D, Space, LeftShift
}

public class WaitForSeconds(float seconds)
{
    public float seconds = seconds;
}

public static class Time
{
    /// <summary>
    /// Every frame lasts a fixed 0.02 s in this stub, unlike Unity, where deltaTime in Update
    /// follows the measured frame time.
    /// </summary>
    public static float deltaTime => 0.02f;
}

public static class Screen
{
    public static int width = 800, height = 600;
}

public static class Input
{
    internal static KeyCode[] held = { }, down = { };

    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => down.Contains(key);
}

public static class GUI
{
    /// <summary>
    /// Nothing is drawn in this stub; the text is only collected in Engine.Labels, whereas Unity
    /// draws the label at the given position.
    /// </summary>
    public static void Label(Rect position, string text) => Engine.Labels.Add(text);
}

public static class Application
{
    public static int loadedLevel;

    public static void LoadLevel(int index) => Engine.requested = index;
}

public class Object
{
    public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
    {
        var copy = new GameObject(original.name) { tag = original.tag };
        copy.transform.position = position;
        copy.transform.rotation = rotation;
        foreach (Component component in original.components.Skip(1))
        {
            Component clone = component.Clone();
            foreach (FieldInfo field in clone.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                object value = field.GetValue(clone);
                field.SetValue(clone, value == original ? copy : value == original.transform ? copy.transform : value);
            }
            copy.components.Add(clone);
        }
        Engine.Scene.Add(copy);
        return copy;
    }

    public static void Destroy(GameObject obj, float t = 0) => Engine.removals[obj] = Engine.frame + Engine.Frames(t);
}

public class GameObject : Object
{
    public string name;
    public string tag = "Untagged";
    public Transform transform;
    internal readonly List<Component> components = new();

    public GameObject(string name)
    {
        this.name = name;
        transform = AddComponent<Transform>();
    }

    public Component AddComponent(Type componentType)
    {
        var component = (Component)Activator.CreateInstance(componentType);
        component.gameObject = this;
        components.Add(component);
        return component;
    }

    public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));
    public T GetComponent<T>() where T : Component => components.OfType<T>().FirstOrDefault();
}

public class Component : Object
{
    public GameObject gameObject;

    public Transform transform => gameObject.transform;

    internal Component Clone() => (Component)MemberwiseClone();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;

    public void Translate(Vector3 translation) => position = position + rotation * translation;

    public void Rotate(Vector3 axis, float angle) => rotation = rotation * Quaternion.AngleAxis(angle, axis);

    public void Rotate(Vector3 eulers) => rotation = rotation * Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

public class Collider2D : Component
{
    public float radius;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(this, routine);
}

public static class Engine
{
    public static readonly List<GameObject> Scene = new();
    public static readonly List<string> Labels = new();
    public static Action<int> LevelBuilder;
    internal static int frame;
    internal static int? requested;
    internal static readonly Dictionary<GameObject, int> removals = new();
    static readonly List<(MonoBehaviour owner, IEnumerator routine, int due)> coroutines = new();
    static readonly HashSet<Component> started = new();
    static HashSet<(Collider2D, Collider2D)> touching = new();

    static IEnumerable<Component> Components => Scene.SelectMany(o => o.components);

    internal static int Frames(float seconds) => (int)MathF.Round(seconds / Time.deltaTime);

    public static void Load(int level)
    {
        Scene.Clear();
        removals.Clear();
        coroutines.Clear();
        started.Clear();
        touching.Clear();
        requested = null;
        Application.loadedLevel = level;
        LevelBuilder(level);
    }

    public static void Frame(params KeyCode[] keys)
    {
        frame++;
        Input.down = keys.Except(Input.held).ToArray();
        Input.held = keys;
        Send(Components.Where(c => started.Add(c)), "Start");
        // FixedUpdate runs exactly once per frame here, unlike Unity, which may run it zero or
        // several times per rendered frame.
        Send(Components, "FixedUpdate");
        Collide();
        Send(Components, "Update");
        foreach (var coroutine in coroutines.ToArray())
        {
            if (coroutine.due <= frame)
            {
                coroutines.Remove(coroutine);
                Resume(coroutine.owner, coroutine.routine);
            }
        }
        Labels.Clear();
        Send(Components, "OnGUI");
        foreach (var removal in removals.Where(r => r.Value <= frame).ToArray())
        {
            Scene.Remove(removal.Key);
            removals.Remove(removal.Key);
            started.ExceptWith(removal.Key.components);
            coroutines.RemoveAll(c => c.owner.gameObject == removal.Key);
        }
        if (requested.HasValue)
        {
            Load(requested.Value);
        }
    }

    internal static void Resume(MonoBehaviour owner, IEnumerator routine)
    {
        if (routine.MoveNext())
        {
            coroutines.Add((owner, routine, frame + (routine.Current is WaitForSeconds wait ? Frames(wait.seconds) : 1)));
        }
    }

    static void Collide()
    {
        Collider2D[] colliders = Components.OfType<Collider2D>().ToArray();
        var now = new HashSet<(Collider2D, Collider2D)>();
        for (int i = 0; i < colliders.Length; i++)
        {
            for (int j = i + 1; j < colliders.Length; j++)
            {
                Collider2D a = colliders[i], b = colliders[j];
                Vector3 d = a.transform.position - b.transform.position;
                // Any two overlapping circles raise OnTriggerEnter2D here, without the trigger and
                // Rigidbody2D conditions Unity requires.
                if (d.x * d.x + d.y * d.y < (a.radius + b.radius) * (a.radius + b.radius) && now.Add((a, b)) && !touching.Contains((a, b)))
                {
                    Send(a.gameObject.components, "OnTriggerEnter2D", b);
                    Send(b.gameObject.components, "OnTriggerEnter2D", a);
                }
            }
        }
        touching = now;
    }

    static void Send(IEnumerable<Component> components, string message, params object[] args)
    {
        foreach (Component component in components.ToArray())
        {
            component.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public)?.Invoke(component, args);
        }
    }
}
