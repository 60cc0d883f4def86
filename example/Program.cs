// Does the engine's part, no more: builds the levels and runs frames, each key pressed held for one.
using System;
using System.Threading;
using UnityEngine;

public static class Program {

    public static void Main (string[] args) {
        // Time.Step clears the scene when a level is pending and then calls this loader, so
        // LoadLevel from a script rebuilds the scene through Build.
        Application.loader = Build;
        // With no argument, the Snake level is built; an unknown name builds nothing.
        Build (args.Length > 0 ? args[0] : "Snake");
        while (!Application.quitting) {
            while (Console.KeyAvailable) {
                // ConsoleKey names become the names that scripts ask for: LeftArrow gives "left",
                // Escape gives "escape", D gives "d".
                Input.held.Add (Console.ReadKey (true).Key.ToString ().ToLower ().Replace ("arrow", ""));
            }
            Time.Step (0.02f);
            // Clearing after each step keeps a key held for one frame only, even if the key
            // repeats.
            Input.held.Clear ();
            // Sleeping 20 ms roughly matches the 0.02 s frame.
            Thread.Sleep (20);
        }
    }

    public static void Build (string level) {
        if (level == "Snake") {
            new GameObject ("Main Camera").AddComponent<AudioSource> ().Play ();
            GameObject snake = new GameObject ("Snake");
            snake.AddComponent<AudioSource> ();
            snake.AddComponent<Snake> ();
        } else if (level == "Credits") {
            new GameObject ("Credits").AddComponent<End> ();
        } else if (level == "Physics") {
            new GameObject ("Sphere").AddComponent<SphereDetection> ();
            Cube ("Cube", 1).AddComponent<Rigidbody> ();
            Cube ("Hole", -1).AddComponent<Rigidbody> ();
            Cube ("Wall", 3).AddComponent<Dollision> ();
        }
    }

    /// <summary>
    /// Renames the primitive and places it on the y axis.
    /// </summary>
    static GameObject Cube (string name, float y) {
        GameObject cube = GameObject.CreatePrimitive (PrimitiveType.Cube);
        cube.name = name;
        cube.transform.position = new Vector3 (0, y, 0);
        return cube;
    }
}
