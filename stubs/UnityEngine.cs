// Stand-in for the Unity engine: the host plays the frames; box physics, no drawing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object
{
    /// <summary>
    /// Removes the object at once; Unity destroys it at the end of the frame.
    /// </summary>
    public static void Destroy(Object obj)
    {
        GameObject.scene.Remove(obj as GameObject);
        foreach (var script in (obj as GameObject).components.OfType<MonoBehaviour>().Where(s => s.started)) script.Call("OnDestroy");
    }

    public static T FindObjectOfType<T>() => GameObject.Active().OfType<T>().FirstOrDefault();
}

public class GameObject : Object
{
    internal static readonly List<GameObject> scene = new();
    internal readonly List<Component> components = new();
    public string tag;
    public int layer;
    public bool activeSelf = true;
    public readonly Transform transform;

    public GameObject()
    {
        transform = AddComponent<Transform>();
        scene.Add(this);
    }

    internal static Component[] Active() => scene.Where(g => g.activeSelf).SelectMany(g => g.components).ToArray();

    public void SetActive(bool value) => activeSelf = value;

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// A missing method is skipped silently; Unity reports an error when nothing receives the
    /// message.
    /// </summary>
    public void SendMessage(string methodName, object value)
    {
        foreach (var script in components.OfType<MonoBehaviour>()) script.Call(methodName, value);
    }

    /// <summary>
    /// An undefined tag gives an empty array here; Unity throws for a tag not defined.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) => scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public bool CompareTag(string tag) => gameObject.tag == tag;
}

public class Transform : Component
{
    public Vector3 position;
    public Vector3 localScale = new(1, 1, 1);
    public Transform parent;
}

public class MonoBehaviour : Component
{
    internal static readonly List<IEnumerator> routines = new();
    internal bool started;

    /// <summary>
    /// Every yielded value waits exactly one frame; Unity honours waits such as WaitForSeconds.
    /// </summary>
    public void StartCoroutine(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add(routine);
    }

    internal void Call(string methodName, params object[] args) =>
        GetType().GetMethod(methodName, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);

    static MonoBehaviour[] Scripts() => GameObject.Active().OfType<MonoBehaviour>().ToArray();

    // Host side: plays one frame of the given step.
    public static void Frame(float step)
    {
        Time.deltaTime = step;
        var fresh = Scripts().Where(s => !s.started).ToArray();
        foreach (var script in fresh) { script.started = true; script.Call("Awake"); }
        foreach (var script in fresh) script.Call("Start");
        foreach (var script in Scripts()) script.Call("FixedUpdate");
        foreach (var script in Scripts()) script.Call("Update");
        foreach (var routine in routines.ToArray())
            if (!routine.MoveNext()) routines.Remove(routine);
    }
}

public static class Time
{
    public static float deltaTime;
}

public class SerializeField : Attribute { }

public struct LayerMask
{
    public int value;

    public static implicit operator int(LayerMask mask) => mask.value;
}

public struct Vector2
{
    public float x, y;

    public Vector2(float x, float y) { this.x = x; this.y = y; }

    public static Vector2 right => new(1, 0);
    public static Vector2 up => new(0, 1);
    public static Vector2 down => new(0, -1);

    public static Vector2 operator +(Vector2 a, Vector2 b) => new(a.x + b.x, a.y + b.y);
    public static Vector2 operator *(Vector2 a, float d) => new(a.x * d, a.y * d);
    public static implicit operator Vector2(Vector3 v) => new(v.x, v.y);
    public static implicit operator Vector3(Vector2 v) => new(v.x, v.y);

    public static Vector2 Lerp(Vector2 a, Vector2 b, float t) => Vector3.LerpUnclamped(a, b, Math.Clamp(t, 0, 1));

    public override string ToString() => $"({x:F2}, {y:F2})";
}

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z = 0) { this.x = x; this.y = y; this.z = z; }

    public static Vector3 down => new(0, -1);
    public static Vector3 left => new(-1, 0);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => new(a.x - b.x, a.y - b.y, a.z - b.z);
    public static Vector3 operator *(Vector3 a, float d) => new(a.x * d, a.y * d, a.z * d);

    public static Vector3 LerpUnclamped(Vector3 a, Vector3 b, float t) => a + (b - a) * t;

    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Bounds
{
    public Vector3 center, size;

    public Vector3 extents => size * 0.5f;
}

public class Collider2D : Component
{
    public Vector2 size = new(1, 1);

    /// <summary>
    /// Ignores the transform's scale, which Unity's bounds include.
    /// </summary>
    public Bounds bounds => new() { center = transform.position, size = size };
}

public class BoxCollider2D : Collider2D { }

public class CapsuleCollider2D : Collider2D { }

public class Rigidbody2D : Component
{
    /// <summary>
    /// Only stored: nothing moves the transform or applies gravity, unlike Unity's physics.
    /// </summary>
    public Vector2 velocity;
}

public class HingeJoint2D : Component
{
    public float jointAngle;
}

public class Animator : Component
{
    public string trigger;

    public void SetTrigger(string name) => trigger = name;
}

public struct RaycastHit2D
{
    public Collider2D collider;

    public static implicit operator bool(RaycastHit2D hit) => hit.collider != null;
}

public static class Physics2D
{
    /// <summary>
    /// Ignores the angle and returns the first overlapping collider in scene order; Unity returns
    /// the nearest hit along the cast.
    /// </summary>
    public static RaycastHit2D BoxCast(Vector2 origin, Vector2 size, float angle, Vector2 direction, float distance, int layerMask)
    {
        Vector2 end = origin + direction * distance;
        float x = (origin.x + end.x) / 2, y = (origin.y + end.y) / 2;
        float halfWidth = (size.x + Math.Abs(end.x - origin.x)) / 2, halfHeight = (size.y + Math.Abs(end.y - origin.y)) / 2;
        return new RaycastHit2D
        {
            collider = GameObject.Active().OfType<Collider2D>()
                .FirstOrDefault(c => (layerMask >> c.gameObject.layer & 1) == 1 && Math.Abs(c.bounds.center.x - x) <= c.bounds.extents.x + halfWidth
                    && Math.Abs(c.bounds.center.y - y) <= c.bounds.extents.y + halfHeight)
        };
    }
}

public static class Debug
{
    public static void DrawRay(Vector3 start, Vector3 dir) { }

    public static void LogError(object message) => Console.Error.WriteLine(message);
}
