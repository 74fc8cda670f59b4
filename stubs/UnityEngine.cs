// Stand-in for the Unity engine.
using System.Collections;
using System.Reflection;

namespace UnityEngine;

public class SerializeField : Attribute;

public class RequireComponent(Type type) : Attribute
{
    public Type type = type;
}

public static class Time
{
    public static float deltaTime, time, timeScale = 1;
}

public static class Mathf
{
    public static float Lerp(float a, float b, float t) => a + (b - a) * Math.Clamp(t, 0, 1);
    public static float Abs(float f) => Math.Abs(f);
}

public class WaitForSeconds(float seconds)
{
    internal float end = Time.time + seconds;
}

public class GameObject
{
    string tag;
    List<GameObject> children = [];
    internal List<Component> components = [];
    public bool activeSelf = true;

    /// <summary>
    /// The string becomes the tag, the second argument a parent; Unity's constructor takes a name
    /// and component types.
    /// </summary>
    public GameObject(string tag = null, GameObject parent = null)
    {
        this.tag = tag;
        (parent?.children ?? Engine.roots).Add(this);
    }

    /// <summary>
    /// Ignores RequireComponent, which Unity's AddComponent honours by adding the required
    /// components.
    /// </summary>
    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        Engine.Call(component, "Awake");
        return component;
    }

    /// <summary>
    /// Only flips the flag; Unity's SetActive also sends OnEnable or OnDisable.
    /// </summary>
    public void SetActive(bool value) => activeSelf = value;
    public bool CompareTag(string tag) => this.tag == tag;

    internal IEnumerable<T> Find<T>() => activeSelf ? components.OfType<T>().Concat(children.SelectMany(c => c.Find<T>())) : [];
}

public class Component
{
    public GameObject gameObject;
    public T GetComponent<T>() => gameObject.components.OfType<T>().FirstOrDefault();
    public T[] GetComponentsInChildren<T>() => gameObject.Find<T>().ToArray();
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Run(routine);
}

public class Material(params string[] properties)
{
    Dictionary<string, float> floats = properties.ToDictionary(p => p, p => 0f);

    public bool HasProperty(string name) => floats.ContainsKey(name);
    public float GetFloat(string name) => floats[name];
    public void SetFloat(string name, float value) { if (HasProperty(name)) floats[name] = value; }
}

public class Renderer : Component
{
    public Material[] materials = [];
}

public class AudioSource : Component
{
    public float volume = 1;
    public bool isPlaying;
    public void Play() => isPlaying = true;
    public void Stop() => isPlaying = false;
}

public static class Engine
{
    internal static List<GameObject> roots = [];
    static List<IEnumerator> routines = [];
    static HashSet<Component> started = [];

    public static void Frame(float seconds)
    {
        Time.time += Time.deltaTime = seconds * Time.timeScale;
        var waiting = routines.ToArray();
        var behaviours = roots.SelectMany(root => root.Find<MonoBehaviour>()).ToArray();
        foreach (var behaviour in behaviours.Where(started.Add)) Call(behaviour, "Start");
        foreach (var behaviour in behaviours) Call(behaviour, "Update");
        foreach (var routine in waiting.Where(routine => routine.Current is not WaitForSeconds wait || wait.end <= Time.time))
        {
            if (!routine.MoveNext()) routines.Remove(routine);
        }
    }

    public static void Serialize(object target, string fieldName, object value) =>
        target.GetType().GetField(fieldName, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    internal static void Run(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add(routine);
    }

    internal static void Call(Component component, string name)
    {
        // Finds only non-public methods, so a public Awake, Start or Update is never called,
        // unlike Unity.
        var result = component.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke(component, null);
        if (result is IEnumerator routine) Run(routine);
    }
}
