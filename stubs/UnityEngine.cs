// A plain stand-in for the Unity engine, with only what src/, example/ and tests/ call: no picture, no sound.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public enum PrimitiveType { Cube }

public enum KeyCode { Escape }

public struct Vector3 {
    public float x, y, z;

    public Vector3 (float x, float y, float z) => (this.x, this.y, this.z) = (x, y, z);

    public static Vector3 operator + (Vector3 a, Vector3 b) => new Vector3 (a.x + b.x, a.y + b.y, a.z + b.z);
}

public struct Color {
    public float r, g, b;
    public static readonly Color red = new Color { r = 1 };
}

public class Material { public Color color; }

public class Component {
    public GameObject gameObject;
    public Transform transform => gameObject.transform;
    public AudioSource audio => gameObject.audio;
    public Rigidbody rigidbody => gameObject.rigidbody;
}

public class Transform : Component { public Vector3 position; }

public class Renderer : Component { public Material material = new (); }

public class Collider : Component { }

/// <summary>
/// This Rigidbody has no gravity or mass and moves only by its velocity; in Unity, a new Rigidbody
/// falls under gravity by default.
/// </summary>
public class Rigidbody : Component { public Vector3 velocity; }

public class Collision { public GameObject gameObject; }

public class AudioSource : Component {
    public bool isPlaying;
    public void Play () => isPlaying = true;
    public void Stop () => isPlaying = false;
}

public class GameObject {
    // The live objects in the order they were made: the scene
    public static List<GameObject> scene = new ();
    public string name;
    public Transform transform;
    internal List<Component> components = new ();

    public GameObject (string name) {
        this.name = name;
        transform = AddComponent<Transform> ();
        scene.Add (this);
    }

    public Renderer renderer => GetComponent<Renderer> ();
    public AudioSource audio => GetComponent<AudioSource> ();
    public Rigidbody rigidbody => GetComponent<Rigidbody> ();

    public T AddComponent<T> () where T : Component, new () {
        T component = new T { gameObject = this };
        components.Add (component);
        return component;
    }

    public T GetComponent<T> () where T : Component => components.OfType<T> ().FirstOrDefault ();

    internal static List<T> All<T> () => scene.SelectMany (o => o.components).OfType<T> ().ToList ();

    public static GameObject CreatePrimitive (PrimitiveType type) {
        GameObject cube = new GameObject ("Cube");
        cube.AddComponent<Renderer> ();
        cube.AddComponent<Collider> ();
        return cube;
    }

    public static GameObject Find (string name) => scene.Find (o => o.name == name);

    public override string ToString () => name;
}

public class MonoBehaviour : Component {
    Dictionary<string, (float time, float rate)> repeats = new ();

    public static void print (object message) => Console.WriteLine (message);

    /// <summary>
    /// Removes the object from the scene at once; Unity delays destruction until after the current
    /// Update loop.
    /// </summary>
    public static void Destroy (GameObject obj) => GameObject.scene.Remove (obj);

    public void InvokeRepeating (string methodName, float time, float repeatRate) =>
        repeats[methodName] = (Time.time + time, repeatRate);

    public void CancelInvoke () => repeats.Clear ();

    internal void RunDueInvokes () {
        foreach ((string method, (float time, float rate)) in repeats.ToList ()) {
            if (time <= Time.time && repeats.ContainsKey (method)) {
                repeats[method] = (time + rate, rate);
                Send (method);
            }
        }
    }

    // Calls a private method of the script by name, as the engine does
    internal void Send (string method, params object[] args) {
        // Only non-public methods are looked up, so a public Start, Update or OnCollisionEnter is
        // never called here, unlike in Unity.
        GetType ().GetMethod (method, BindingFlags.Instance | BindingFlags.NonPublic)?.Invoke (this, args);
    }
}

public static class Time {
    public static float time;
    static HashSet<MonoBehaviour> started = new ();

    // One frame, which loads a pending level at its end
    public static void Step (float deltaTime) {
        time += deltaTime;
        List<MonoBehaviour> scripts = GameObject.All<MonoBehaviour> ();
        foreach (MonoBehaviour script in scripts) {
            if (started.Add (script)) {
                script.Send ("Start");
            }
            script.Send ("Update");
        }
        scripts.ForEach (script => script.RunDueInvokes ());
        Physics.Step (deltaTime);
        if (Application.level != null) {
            GameObject.scene.Clear ();
            Application.loader (Application.level);
            Application.level = null;
        }
    }
}

public static class Physics {
    static HashSet<(GameObject, GameObject)> touching = new ();

    // How far a point lies outside a cube of this half size
    static float Gap (Vector3 centre, Vector3 point, float half) {
        float Out (float d) => Math.Max (Math.Abs (d) - half, 0);
        float x = Out (point.x - centre.x), y = Out (point.y - centre.y), z = Out (point.z - centre.z);
        return MathF.Sqrt (x * x + y * y + z * z);
    }

    /// <summary>
    /// Every collider is treated as a unit cube at its position, whatever its shape or scale,
    /// unlike Unity.
    /// </summary>
    public static Collider[] OverlapSphere (Vector3 position, float radius) =>
        GameObject.All<Collider> ().Where (c => Gap (c.transform.position, position, 0.5f) <= radius).ToArray ();

    static void Tell (GameObject to, GameObject other) {
        foreach (MonoBehaviour script in to.components.OfType<MonoBehaviour> ()) {
            script.Send ("OnCollisionEnter", new Collision { gameObject = other });
        }
    }

    // Moves each Rigidbody by its velocity and tells both sides of each new contact
    internal static void Step (float deltaTime) {
        foreach (Rigidbody body in GameObject.All<Rigidbody> ()) {
            Vector3 v = body.velocity;
            body.transform.position += new Vector3 (v.x * deltaTime, v.y * deltaTime, v.z * deltaTime);
        }
        List<GameObject> cubes = GameObject.All<Collider> ().ConvertAll (c => c.gameObject);
        foreach (GameObject a in cubes) {
            foreach (GameObject b in cubes.Skip (cubes.IndexOf (a) + 1)) {
                // Contacts are only reported, never resolved: overlapping bodies are not pushed
                // apart as they are in Unity.
                if ((a.rigidbody == null && b.rigidbody == null) || Gap (a.transform.position, b.transform.position, 1) > 0) {
                    touching.Remove ((a, b));
                } else if (touching.Add ((a, b))) {
                    Tell (a, b);
                    Tell (b, a);
                }
            }
        }
    }
}

public static class Input {
    // The keys that the host holds down for this frame, by name
    public static HashSet<string> held = new ();

    public static bool GetKey (string name) => held.Contains (name);
    public static bool GetKeyDown (KeyCode key) => held.Contains (key.ToString ().ToLower ());
}

public static class Application {
    public static bool quitting;
    // The host's level builder, and the level it builds when this frame ends
    public static Action<string> loader;
    internal static string level;

    public static void Quit () => quitting = true;
    public static void LoadLevel (string name) => level = name;
}

public static class Random {
    public static int Range (int min, int max) => System.Random.Shared.Next (min, max);
}
