// Stands in for the Unity engine, only what src/ calls: no rendering, sound or physics; the host
// sets a wheel's pose and sends trigger messages.
using System.Collections;
using static System.Globalization.CultureInfo;
using System.Reflection;
using Numerics = System.Numerics;

namespace UnityEngine;

public class Object
{
    internal bool destroyed;

    public static implicit operator bool(Object obj) => obj != null && !obj.destroyed;

    public static void DestroyImmediate(GameObject obj)
    {
        Engine.objects.Remove(obj);
        foreach (var component in obj.components)
        {
            (component as MonoBehaviour)?.Call("OnDestroy");
            component.destroyed = true;
        }
        obj.destroyed = true;
    }

    public static void DontDestroyOnLoad(GameObject target) => target.kept = true;
}

public class GameObject : Object
{
    internal readonly List<Component> components = [];
    internal bool kept;
    public string tag;
    public Transform transform { get; } = new();

    public GameObject() => Engine.objects.Add(this);

    public T AddComponent<T>() where T : Component, new()
    {
        var component = new T { gameObject = this };
        components.Add(component);
        (component as MonoBehaviour)?.Call("Awake");
        return component;
    }

    public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

    /// <summary>
    /// Methods are invoked by name, and a message that no component receives passes silently,
    /// unlike Unity, which logs an error by default.
    /// </summary>
    public void SendMessage(string methodName, object value) =>
        components.OfType<MonoBehaviour>().ToList().ForEach(behaviour => behaviour.Call(methodName, value));
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;

    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Behaviour : Component
{
    public bool enabled { get; set { field = value; if (!value) Disabled(); } } = true;

    internal virtual void Disabled() { }
}

public class MonoBehaviour : Behaviour
{
    internal bool started;
    private readonly List<(IEnumerator routine, float wakeAt)> coroutines = [];

    internal void Call(string name, params object[] args)
    {
        if (!destroyed)
            GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
    }

    public void StartCoroutine(IEnumerator routine)
    {
        // Any yielded value other than WaitForSeconds resumes on the next frame, unlike Unity,
        // which also waits on nested coroutines and other yield instructions.
        if (routine.MoveNext())
            coroutines.Add((routine, Time.time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    internal void StepCoroutines()
    {
        foreach (var coroutine in coroutines.ToList().Where(coroutine => !destroyed && coroutine.wakeAt <= Time.time))
        {
            coroutines.Remove(coroutine);
            StartCoroutine(coroutine.routine);
        }
    }
}

public class WaitForSeconds(float seconds)
{
    internal readonly float seconds = seconds;
}

public static class Time
{
    internal static float time;
    public static float timeScale { get; set; } = 1;
}

// The host's side: frames, and a clean start for each run or test.
public static class Engine
{
    internal static readonly List<GameObject> objects = [];

    public static void Frame(float seconds)
    {
        Time.time += seconds * Time.timeScale;
        foreach (var behaviour in Live())
        {
            // Start runs even on a disabled behaviour, unlike Unity, which calls Start only once
            // the script is enabled.
            if (!behaviour.started) behaviour.Call("Start");
            behaviour.started = true;
            if (behaviour.enabled) behaviour.Call("Update");
        }
        Live().ForEach(behaviour => behaviour.StepCoroutines());
    }

    public static void Reset()
    {
        objects.ToList().ForEach(Object.DestroyImmediate);
        Time.time = 0;
        Time.timeScale = 1;
        SceneManagement.SceneManager.activeScene = 0;
        PlayerPrefs.Reload();
    }

    private static List<MonoBehaviour> Live() => objects.SelectMany(obj => obj.components).OfType<MonoBehaviour>().ToList();
}

public record struct Vector3(float x, float y, float z);

public record struct Quaternion(float x, float y, float z, float w);

public class Transform
{
    public Vector3 position { get; set; }
    public Quaternion rotation { get; set; } = new(0, 0, 0, 1);

    // Degrees about the object's own axes, Z then X then Y.
    public void Rotate(float xAngle, float yAngle, float zAngle)
    {
        const float radians = MathF.PI / 180;
        var turned = new Numerics.Quaternion(rotation.x, rotation.y, rotation.z, rotation.w)
            * Numerics.Quaternion.CreateFromYawPitchRoll(yAngle * radians, xAngle * radians, zAngle * radians);
        rotation = new Quaternion(turned.X, turned.Y, turned.Z, turned.W);
    }
}

public class Collider : Component { }

public class WheelCollider : Collider
{
    /// <summary>
    /// The pose is just the transform's, unlike Unity, which accounts for suspension, steering and
    /// wheel spin.
    /// </summary>
    public void GetWorldPose(out Vector3 pos, out Quaternion quat)
    {
        pos = transform.position;
        quat = transform.rotation;
    }
}

public record AudioClip(string name, float length);

public class AudioSource : Behaviour
{
    private bool playing;
    private float endTime;

    public AudioClip clip { get; set; }
    public bool isPlaying => playing && Time.time < endTime;

    // From the clip's start; a disabled source plays nothing.
    public void Play()
    {
        playing = enabled;
        endTime = Time.time + clip.length;
    }

    public void Stop() => playing = false;

    internal override void Disabled() => Stop();
}

// Save writes the values to filePath, which the host or a test may set, and a new run reads them.
public static class PlayerPrefs
{
    public static string filePath = "PlayerPrefs.txt";
    private static Dictionary<string, double> values;

    private static Dictionary<string, double> Values => values ??= File.Exists(filePath) ? File.ReadLines(filePath)
        .Select(line => line.Split('\t')).ToDictionary(parts => parts[0], parts => double.Parse(parts[1], InvariantCulture)) : [];

    public static bool HasKey(string key) => Values.ContainsKey(key);
    public static void SetInt(string key, int value) => Values[key] = value;
    public static void SetFloat(string key, float value) => Values[key] = value;
    public static int GetInt(string key) => (int)Values.GetValueOrDefault(key);
    public static float GetFloat(string key) => (float)Values.GetValueOrDefault(key);
    public static void Save() => File.WriteAllLines(filePath, Values.Select(pair => pair.Key + "\t" + pair.Value.ToString(InvariantCulture)));

    internal static void Reload() => values = null;
}
