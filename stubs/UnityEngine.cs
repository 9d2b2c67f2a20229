// Stand-in for the Unity engine: the members the scripts and the host call, and the player loop.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute { }
public record struct Vector2(float x, float y);
public record struct Vector3(float x, float y, float z);
public record struct LayerMask(int value);
public enum KeyCode { UpArrow, DownArrow, LeftArrow, RightArrow, Escape, R, V }
public enum RigidbodyType2D { Dynamic, Static }
public static class Mathf { public static float Clamp(float value, float min, float max) => Math.Clamp(value, min, max); }
public static class Time { public const float fixedDeltaTime = 0.02f; }
public static class Debug { public static void Log(object message) => Console.Error.WriteLine(message); }
public static class Random { public static int Range(int min, int max) => System.Random.Shared.Next(min, max); }
public static class Application { public static bool quit; public static void Quit() => quit = true; }

public static class Input
{
    public static KeyCode[] held = [], last = [];
    public static bool GetKey(KeyCode key) => held.Contains(key);
    public static bool GetKeyDown(KeyCode key) => GetKey(key) && !last.Contains(key);
    public static bool GetKeyUp(KeyCode key) => !GetKey(key) && last.Contains(key);
    /// <summary>
    /// The axis name is ignored and only the arrow keys count; Unity reads the named axis from its
    /// input settings.
    /// </summary>
    public static float GetAxisRaw(string axis) => (GetKey(KeyCode.RightArrow) ? 1 : 0) - (GetKey(KeyCode.LeftArrow) ? 1 : 0);
}

public class Object
{
    public string name;
    /// <summary>
    /// Only null converts to false here; Unity also gives false for a destroyed object.
    /// </summary>
    public static implicit operator bool(Object o) => o != null;
    /// <summary>
    /// Removes the object at once and takes only GameObjects; Unity destroys after the current
    /// Update loop and accepts components too.
    /// </summary>
    public static void Destroy(Object o) => GameObject.scene.Remove((GameObject)o);
    public static GameObject Instantiate(GameObject prefab)
    {
        // The copy keeps the prefab's name and gets no children; Unity adds (Clone) to the name
        // and copies the hierarchy.
        var copy = new GameObject(prefab.name) { layer = prefab.layer };
        copy.components = prefab.components.Select(c => { var k = (Component)c.MemberwiseClone(); k.gameObject = copy; return k; }).ToList();
        return copy;
    }
}

public class GameObject : Object
{
    public static List<GameObject> scene = [];
    public int layer;
    public bool activeSelf = true;
    public List<Component> components = [];
    public GameObject(string name) { this.name = name; scene.Add(this); components.Add(new Transform { gameObject = this }); }
    public Transform transform => GetComponent<Transform>();
    public bool activeInHierarchy => activeSelf && (transform.parent?.gameObject.activeInHierarchy ?? true);
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => GetComponents<T>().FirstOrDefault();
    public T[] GetComponents<T>() => components.OfType<T>().ToArray();
    public static GameObject Find(string name) => scene.Find(g => g.name == name && g.activeInHierarchy);
    public static List<T> Live<T>() => scene.Where(g => g.activeInHierarchy).SelectMany(g => g.GetComponents<T>()).ToList();
}

public class Component : Object
{
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position, localScale = new(1, 1, 1);
    public float angle;
    public Transform parent;
    public void Rotate(Vector3 by) => angle += by.z;
    public Transform GetChild(int index) => GameObject.scene.FindAll(g => g.transform.parent == this)[index].transform;
}

public class MonoBehaviour : Component { }
public class AudioClip : Object { }
public class AudioSource : Component { public bool enabled = true; public AudioClip played; public void PlayOneShot(AudioClip clip) => played = clip; }
public class BoxCollider2D : Collider2D { }
public class Collider2D : Component
{
    public bool isTrigger;
    public Vector2 size = new(1, 1);
    public Vector2 Scaled => new(size.x * transform.localScale.x, size.y * transform.localScale.y);
    public bool Overlaps(Vector2 at, Vector2 box) => Math.Abs(transform.position.x - at.x) * 2 < Scaled.x + box.x && Math.Abs(transform.position.y - at.y) * 2 < Scaled.y + box.y;
}

public class Rigidbody2D : Component
{
    public Vector2 velocity;
    public float gravityScale = 1;
    public RigidbodyType2D bodyType;
    public void Step()
    {
        if (bodyType == RigidbodyType2D.Static) return;
        var (t, box, dt) = (transform, GetComponent<Collider2D>(), Time.fixedDeltaTime);
        var y = velocity.y - 9.81f * gravityScale * dt;
        t.position = new(t.position.x + velocity.x * dt, t.position.y + y * dt, 0);
        var floor = GameObject.Live<Collider2D>().Find(c => y < 0 && c != box && !c.isTrigger && c.Overlaps(new(t.position.x, t.position.y), box.Scaled));
        if (floor) (t.position, y) = (new(t.position.x, floor.transform.position.y + (floor.Scaled.y + box.Scaled.y) / 2, 0), 0);
        velocity = new(velocity.x, y);
    }
}

public static class Physics2D
{
    public static Collider2D OverlapBox(Vector2 point, Vector2 size, float angle, LayerMask layerMask) =>
        GameObject.Live<Collider2D>().Find(c => (layerMask.value >> c.gameObject.layer & 1) == 1 && c.Overlaps(point, size));
}

public static class PlayerLoop
{
    static HashSet<MonoBehaviour> started = [];
    static void Each(string method)
    {
        // Only non-public methods are found here, while Unity also calls public Start, FixedUpdate
        // and Update.
        foreach (var b in GameObject.Live<MonoBehaviour>().Where(b => method != "Start" || started.Add(b)))
            b.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(b, null);
    }
    public static void Frame(params KeyCode[] keys)
    {
        (Input.last, Input.held) = (Input.held, keys);
        Each("Start");
        Each("FixedUpdate");
        GameObject.Live<Rigidbody2D>().ForEach(r => r.Step());
        Each("Update");
    }
}
