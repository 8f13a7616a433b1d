// Stand-in for the Unity engine, no frame loop or renderer: only the members these scripts call.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine;

public class Object {
    public string name;

    /// <summary>
    /// The copy keeps the original's name, where Unity appends (Clone). It also starts active
    /// whatever the original's state, and no Awake or OnEnable runs on the copied components.
    /// </summary>
    public static GameObject Instantiate(GameObject original, Transform parent) {
        var o = new GameObject(original.name);
        o.components = original.components.Select(c => c.Clone(o)).ToList();
        o.transform = o.GetComponent<Transform>();
        o.transform.children = [];
        o.transform.SetParent(parent);
        foreach (var child in original.transform.children) Instantiate(child.gameObject, o.transform);
        return o;
    }

    /// <summary>
    /// Only unhooks a GameObject from its parent, at once; Unity removes the object itself, and a
    /// Component passed here is left as is.
    /// </summary>
    public static void Destroy(Object o) => (o as GameObject)?.transform.SetParent(null);
}

public class GameObject : Object {
    internal List<Component> components = [];
    internal event Action disabled;
    public Transform transform;
    public bool activeSelf { get; internal set; } = true;

    public GameObject(string name) { this.name = name; transform = AddComponent<RectTransform>(); }

    public T AddComponent<T>() where T : Component, new() {
        var c = new T { gameObject = this };
        components.Add(c);
        if (activeSelf) Wake(c);
        return c;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Only this object's own components get OnEnable or OnDisable; Unity also notifies the
    /// components of active children.
    /// </summary>
    public void SetActive(bool b) {
        if (b == activeSelf) return;
        activeSelf = b;
        foreach (var c in components.ToArray()) if (b) Wake(c); else Call(c, "OnDisable");
        if (!b) disabled?.Invoke();
    }

    static void Wake(Component c) {
        if (!c.awake) { c.awake = true; Call(c, "Awake"); }
        Call(c, "OnEnable");
    }

    static void Call(Component c, string method) =>
        c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(c, null);
}

public class Component : Object {
    internal bool awake;
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();

    public T[] GetComponentsInChildren<T>() => transform.Active().SelectMany(t => t.gameObject.components.OfType<T>()).ToArray();

    internal Component Clone(GameObject o) { var c = (Component)MemberwiseClone(); c.gameObject = o; c.Copied(); return c; }
    protected virtual void Copied() { }
}

public class MonoBehaviour : Component { }

public class Transform : Component, IEnumerable {
    internal List<Transform> children = [];
    public Transform parent { get; private set; }
    public Vector3 localPosition, localScale;
    public Quaternion localRotation;

    public void SetParent(Transform p) {
        parent?.children.Remove(this);
        parent = p;
        p?.children.Add(this);
    }

    /// <summary>
    /// Matches direct children by name only; Unity's Find also accepts a path.
    /// </summary>
    public Transform Find(string n) => children.Find(c => c.gameObject.name == n);
    public IEnumerator GetEnumerator() => children.ToArray().GetEnumerator();
    internal IEnumerable<Transform> Active() => gameObject.activeSelf ? children.SelectMany(c => c.Active()).Prepend(this) : [];
}

public class RectTransform : Transform {
    public Vector2 anchoredPosition;
}

public struct Vector2 {
    public float x, y;
    public static Vector2 zero => default;
}

public struct Vector3 {
    public float x, y, z;
    public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
    public static Vector3 zero => default;
    public static Vector3 one => new Vector3(1, 1, 1);
    public static Vector3 up => new Vector3(0, 1, 0);
    public static Vector3 operator *(Vector3 v, float f) => new Vector3(v.x * f, v.y * f, v.z * f);
}

public struct Quaternion {
    public Vector3 eulerAngles;
    public static Quaternion identity => default;
}

public struct Color {
    public float a;
    public Color(float r, float g, float b, float a) { this.a = a; }
}

public class HeaderAttribute : Attribute { public HeaderAttribute(string header) { } }
public class Sprite : Object { }
public class AudioClip : Object { }

public class AudioSource : Component {
    public AudioClip clip;
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public static class Resources {
    public static T Load<T>(string path) where T : Object, new() => new T { name = path };
}

public enum SystemLanguage { English, Russian }

public static class Application {
    public static SystemLanguage systemLanguage =>
        (Environment.GetEnvironmentVariable("LANG") ?? "").StartsWith("ru") ? SystemLanguage.Russian : SystemLanguage.English;

    public static string persistentDataPath => Directory.CreateDirectory(Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
        ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "tattoo")).FullName;
}

public static class JsonUtility {
    static readonly JsonSerializerOptions options = new() { IncludeFields = true };
    public static string ToJson(object o) => JsonSerializer.Serialize(o, o.GetType(), options);
    public static T FromJson<T>(string json) => JsonSerializer.Deserialize<T>(json, options);
}
