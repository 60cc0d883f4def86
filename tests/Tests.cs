using System;
using UnityEngine;
using Xunit;

// The scene, time, keys and Snake's direction are static: the tests run one at a time.
[assembly: CollectionBehavior (DisableTestParallelization = true)]

public class SnakeTests {

    Snake snake;

    // Builds the level as the start does and runs its first frame
    public SnakeTests () {
        GameObject.scene.Clear ();
        // Set so that a LoadLevel call inside a frame rebuilds through Program.Build, as the
        // host's Main does.
        Application.loader = Program.Build;
        Program.Build ("Snake");
        // Runs Start and the first Update, which already move the head to (1, 0, 0).
        Tick ("left");
        snake = GameObject.Find ("Snake").GetComponent<Snake> ();
    }

    static void Tick (params string[] keys) {
        // Replacing the set each tick keeps every key held for exactly one Step, as the host does
        // by clearing it.
        Input.held = new (keys);
        Time.Step (0.6f);
    }

    /// <summary>
    /// The scene keeps objects in creation order, so FindLast gives the most recent Cube.
    /// </summary>
    static Vector3 Head () => GameObject.scene.FindLast (o => o.name == "Cube").transform.position;

    [Fact]
    public void StartsWithARedAppleAndMovesAlongX () {
        GameObject apple = Assert.Single (GameObject.scene, o => o.name == "Apple");
        Assert.Equal (Color.red, apple.renderer.material.color);
        Vector3 at = apple.transform.position;
        Assert.All (new[] { at.x, at.y, at.z }, c => Assert.InRange (c, -7, 7));
        for (int x = 1; x <= 7; x++, Tick ()) {
            Assert.Equal (new Vector3 (x, 0, 0), Head ());
            // The number of Cubes rises by one per move until it reaches bodySize.
            Assert.Equal (Math.Min (x, snake.bodySize), GameObject.scene.FindAll (o => o.name == "Cube").Count);
        }
    }

    [Fact]
    public void KeysTurnTheSnakeButNeverStraightBack () {
        // Each entry is a key and the head's expected step; a reversing key, such as down straight
        // after up, keeps the old direction.
        foreach ((string key, int x, int y, int z) in new[] { ("right", 1, 0, 0), ("up", 0, 1, 0), ("down", 0, 1, 0),
            ("right", -1, 0, 0), ("left", -1, 0, 0), ("d", 0, 0, 1), ("a", 0, 0, 1), ("down", 0, -1, 0),
            ("up", 0, -1, 0), ("a", 0, 0, -1), ("d", 0, 0, -1) }) {
            Vector3 before = Head ();
            Tick (key);
            Assert.Equal (before + new Vector3 (x, y, z), Head ());
        }
        Vector3 at = Head ();
        // A key held in a short 0.02 s frame still counts: after it, d moves the head by +1 on x.
        Input.held = new () { "left" };
        Time.Step (0.02f);
        Tick ("d");
        Assert.Equal (at + new Vector3 (1, 0, 0), Head ());
    }

    [Fact]
    public void LeavingTheGridComesBackOnTheOtherSide () {
        // 15 moves go once round an axis
        foreach (string key in new[] { "down", "right", "a" }) {
            Tick (key);
            Vector3 start = Head ();
            for (int i = 0; i < 15; i++) {
                Tick ();
            }
            Assert.Equal (start, Head ());
        }
    }

    [Fact]
    public void EatingGrowsTheSnakeAndSpeedsItUp () {
        GameObject apple = GameObject.Find ("Apple");
        // Puts the apple on (2, 0, 0), the head's next cell after (1, 0, 0).
        apple.transform.position = new Vector3 (2, 0, 0);
        int size = snake.bodySize;
        Tick ();
        Assert.True (snake.audio.isPlaying);
        Assert.NotSame (apple, Assert.Single (GameObject.scene, o => o.name == "Apple"));
        Assert.Equal (size + snake.growthRate, snake.bodySize);
        // One step of exactly Rate seconds is enough for the next move, to (3, 0, 0).
        Time.Step (snake.Rate);
        Assert.Equal (new Vector3 (3, 0, 0), Head ());
    }

    [Fact]
    public void EscapeQuitsAndRunningIntoItselfEndsInTheCredits () {
        Tick ("escape");
        Assert.True (Application.quitting);
        // quitting is static and would carry over to the steps below.
        Application.quitting = false;
        AudioSource music = GameObject.Find ("Main Camera").audio;
        // These four turns drive the head into its own body; afterwards the music has stopped, the
        // Snake is gone, and escape still quits.
        foreach (string key in new[] { "left", "up", "right", "down" }) {
            Tick (key);
        }
        Assert.False (music.isPlaying);
        Assert.Null (GameObject.Find ("Snake"));
        Tick ("escape");
        Assert.True (Application.quitting);
    }
}

public class PhysicsTests {

    [Fact]
    public void SphereDetectionLiftsTheCubesAndDollisionDestroysAllButTheHole () {
        GameObject.scene.Clear ();
        Program.Build ("Physics");
        GameObject hole = GameObject.Find ("Hole");
        // The hole starts at y = -1, so 250 frames of 0.02 s at velocity 1 carry it about 5 units,
        // to near y = 4.
        for (int i = 0; i < 250; i++) {
            Time.Step (0.02f);
            Assert.Equal (1, hole.rigidbody.velocity.y);
        }
        Assert.Null (GameObject.Find ("Cube"));
        Assert.True (hole.transform.position.y > 3);
    }
}
