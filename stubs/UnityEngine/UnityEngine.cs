// Stand-in for the Unity engine: the members that the scripts, example and tests call; no physics.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine.SceneManagement;
using N = System.Numerics;

namespace UnityEngine;

public struct Vector3
{
    public float x, y, z;

    public Vector3(float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
    public static Vector3 operator -(Vector3 a, Vector3 b) => a + b * -1;
    public static Vector3 operator *(Vector3 a, float d) => new Vector3(a.x * d, a.y * d, a.z * d);
    public static Vector3 operator *(float d, Vector3 a) => a * d;
    public override string ToString() => $"({x:F2}, {y:F2}, {z:F2})";
}

public struct Quaternion
{
    public float x, y, z, w;

    public static Quaternion identity => new Quaternion { w = 1 };

    // Degrees; turns about z, then x, then y.
    public static Quaternion Euler(float x, float y, float z) =>
        Of(N.Quaternion.CreateFromYawPitchRoll(y * Deg2Rad, x * Deg2Rad, z * Deg2Rad));

    public static Quaternion operator *(Quaternion a, Quaternion b) => Of(a.AsNumerics * b.AsNumerics);

    public static Vector3 operator *(Quaternion q, Vector3 v)
    {
        var r = N.Vector3.Transform(new N.Vector3(v.x, v.y, v.z), q.AsNumerics);
        return new Vector3(r.X, r.Y, r.Z);
    }

    const float Deg2Rad = MathF.PI / 180;
    N.Quaternion AsNumerics => new N.Quaternion(x, y, z, w);
    static Quaternion Of(N.Quaternion q) => new Quaternion { x = q.X, y = q.Y, z = q.Z, w = q.W };
}

public class Object
{
    public string name;

    // Copies the whole GameObject into the scene; given a component, returns its copy.
    public static T Instantiate<T>(T original) where T : Object
    {
        var g = original as GameObject ?? (original as Component).gameObject;
        // Copies keep the original's name here, where Unity appends (Clone).
        var copy = new GameObject(g.name) { tag = g.tag };
        copy.parts = g.parts.Select(part => (Component)part.MemberwiseClone()).ToList();
        copy.parts.ForEach(c => c.gameObject = copy);
        return original is GameObject ? copy as T : copy.parts[g.parts.IndexOf(original as Component)] as T;
    }

    public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation) where T : Component
    {
        var copy = Instantiate(original);
        (copy.transform.position, copy.transform.rotation) = (position, rotation);
        return copy;
    }

    /// <summary>
    /// Only whole GameObjects can be destroyed here: a component makes this cast throw, where Unity
    /// would remove just that component.
    /// </summary>
    public static void Destroy(Object obj) => Engine.doomed.Add((GameObject)obj);
}

public class GameObject : Object
{
    public string tag = "Untagged";
    internal List<Component> parts = new();

    // Templates (prefabs) stay out of the scene.
    public GameObject(string name, bool inScene = true)
    {
        this.name = name;
        AddComponent<Transform>();
        if (inScene) Engine.scene.Add(this);
    }

    public bool activeSelf { get; private set; } = true;
    public Transform transform => GetComponent<Transform>();
    public void SetActive(bool value) => activeSelf = value;
    public T GetComponent<T>() => parts.OfType<T>().FirstOrDefault();

    public T AddComponent<T>() where T : Component, new()
    {
        var c = new T { gameObject = this };
        parts.Add(c);
        return c;
    }

    /// <summary>
    /// An undefined tag gives an empty array here, where Unity throws.
    /// </summary>
    public static GameObject[] FindGameObjectsWithTag(string tag) =>
        Engine.scene.Where(g => g.activeSelf && g.tag == tag).ToArray();
}

public class Component : Object
{
    public GameObject gameObject { get; internal set; }
    public Transform transform => gameObject.transform;
    public T GetComponent<T>() => gameObject.GetComponent<T>();
}

public class Transform : Component
{
    public Vector3 position;
    public Quaternion rotation = Quaternion.identity;
    public Vector3 localScale = new Vector3(1, 1, 1);
    public Quaternion localRotation => rotation;
    public Vector3 forward => rotation * new Vector3(0, 0, 1);
    public Vector3 right => rotation * new Vector3(1, 0, 0);
    public void Rotate(Vector3 eulers) => rotation *= Quaternion.Euler(eulers.x, eulers.y, eulers.z);
}

public class Rigidbody : Component { public Vector3 velocity; public float drag; }

public class Collider : Component { }

public class Texture : Object { }

// A value, so that each renderer, and each copy of one, has a material of its own.
public struct Material { public Texture mainTexture; }

public class Renderer : Component { public Material material; }

public class AudioSource : Component
{
    /// <summary>
    /// Stays true once played; in Unity it turns false when the clip ends.
    /// </summary>
    public bool isPlaying;
    public void Play() => isPlaying = true;
}

public class MonoBehaviour : Component
{
    public void StartCoroutine(IEnumerator routine) => Engine.Resume(routine);

    // Private or public, as in Unity.
    internal void Send(string message, params object[] args) => GetType()
        .GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)?.Invoke(this, args);
}

public class WaitForSeconds(float seconds)
{
    internal float seconds = seconds;
}

public static class Random
{
    static readonly System.Random random = new();
    /// <summary>
    /// Never returns max, while Unity's float Range can.
    /// </summary>
    public static float Range(float min, float max) => min + (float)random.NextDouble() * (max - min);
    public static int Range(int min, int max) => random.Next(min, max);
}

public static class Time { public static float deltaTime; }

public static class Debug { public static void Log(object message) => Console.WriteLine(message); }

// The host sets the axes held and the buttons let go (for one frame).
public static class Input
{
    public static Dictionary<string, float> axes = new();
    public static HashSet<string> released = new();
    /// <summary>
    /// Returns the value set at once, with none of Unity's smoothing.
    /// </summary>
    public static float GetAxis(string axisName) => axes.GetValueOrDefault(axisName);
    public static bool GetButtonUp(string buttonName) => released.Contains(buttonName);
}

public static class Engine
{
    internal static List<GameObject> scene = new(), doomed = new();
    static readonly List<(IEnumerator routine, float at)> routines = new();
    static readonly HashSet<MonoBehaviour> started = new();
    static float time;

    // Start once on each script of the active objects, Update, coroutines, then destroyed objects
    // leave; what a frame creates runs from the next.
    public static void Step(float deltaTime)
    {
        Time.deltaTime = deltaTime;
        time += deltaTime;
        var scripts = scene.Where(g => g.activeSelf).SelectMany(g => g.parts.OfType<MonoBehaviour>()).ToList();
        foreach (var s in scripts) if (started.Add(s)) s.Send("Start");
        foreach (var s in scripts) s.Send("Update");
        foreach (var r in routines.Where(r => r.at <= time).ToList())
        {
            routines.Remove(r);
            Resume(r.routine);
        }
        scene.RemoveAll(doomed.Contains);
        doomed.Clear();
        Input.released.Clear();
        if (SceneManager.pending is int index) Load(index);
    }

    // To the next yield; a WaitForSeconds holds it that much frame time.
    internal static void Resume(IEnumerator routine)
    {
        if (routine.MoveNext()) routines.Add((routine, time + ((routine.Current as WaitForSeconds)?.seconds ?? 0)));
    }

    // Every object goes, and the host builds that scene.
    public static void Load(int index)
    {
        scene.Clear();
        routines.Clear();
        started.Clear();
        SceneManager.pending = null;
        SceneManager.active = index;
        SceneManager.scenes[index]();
    }

    // Stands in for physics.
    public static void Trigger(GameObject zone, Collider other, bool entered)
    {
        foreach (var s in zone.parts.OfType<MonoBehaviour>())
            s.Send(entered ? "OnTriggerEnter" : "OnTriggerExit", other);
    }
}
