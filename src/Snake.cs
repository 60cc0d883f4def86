/*
 * Runs a 3D snake game on a grid from -7 to 7 on each axis. Update only sets the direction Axes,
 * while SnakeMove runs on a timer: it steps the head position Counters, wraps it, probes that
 * spot, then adds a cube as the new head and drops the oldest cube beyond bodySize. Eating an
 * apple grows the snake and speeds the timer; hitting anything else ends the game.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Threading;

public class Snake : MonoBehaviour {

    GameObject Apple;
    LinkedList <GameObject> body = new LinkedList <GameObject> ();
    public int growthRate = 1;
    public int bodySize = 5;
    public float Rate = 0.6f;

    static public int xAxis = 1;
    static public int yAxis = 0;
    static public int zAxis = 0;

    Vector3 Counters = new Vector3 (0, 0, 0);
    Vector3 Moved;
    static Vector3 Axes = new Vector3 (xAxis, yAxis, zAxis);
    
	// Use this for initialization
    void Start()
    {
        MakeApple();
        InvokeRepeating("SnakeMove", 0, Rate);
	}

    void Update()
    {
        // Changes direction if different key is pressed
        if (Input.GetKey("up"))
        {
            // Comparing against Moved, the direction actually used on the last step, stops two
            // quick key presses between steps from reversing the snake into itself.
            if (Moved.y != -1)
            {
                Axes = new Vector3(0, 1, 0);
            }
        }
        else if (Input.GetKey("down"))
        {
            if (Moved.y != 1)
            {
                Axes = new Vector3(0, -1, 0);
            }
        }
        else if (Input.GetKey("left"))
        {
            if (Moved.x != -1)
            {
                Axes = new Vector3(1, 0, 0);
            }
        }
        else if (Input.GetKey("right"))
        {
            if (Moved.x != 1)
            {
                Axes = new Vector3(-1, 0, 0);
            }
        }
        else if (Input.GetKey("d"))
        {
            if (Moved.z != -1)
            {
                Axes = new Vector3(0, 0, 1);
            }
        }
        else if (Input.GetKey("a"))
        {
            if (Moved.z != 1)
            {
                Axes = new Vector3(0, 0, -1);
            }
        }

        if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.Quit ();
        }
    }

    // Places a new apple at a random position
    void MakeApple()
    {
        Apple = GameObject.CreatePrimitive(PrimitiveType.Cube);
        // Set apple name
        Apple.name = "Apple";
        // The integer overload of Random.Range excludes its upper bound, so each coordinate is a
        // whole number from -7 to 7, matching the head's grid.
        Apple.transform.position = new Vector3(Random.Range(-7, 8), Random.Range(-7, 8), Random.Range(-7, 8));
        Apple.renderer.material.color = Color.red;
    }

    // Plays snake movement
    void SnakeMove()
    {
        Counters += Axes;
        Moved = Axes;

        // Only one axis changes per step, so at most one wrap is needed: moving +x from 7 gives 8,
        // which becomes -7.
        if (Counters.x > 7)
        {
            Counters.x = -7;
        }
        else if (Counters.x < -7)
        {
            Counters.x = 7;
        }
        else if (Counters.y > 7)
        {
            Counters.y = -7;
        }
        else if (Counters.y < -7)
        {
            Counters.y = 7;
        }
        else if (Counters.z > 7)
        {
            Counters.z = -7;
        }
        else if (Counters.z < -7)
        {
            Counters.z = 7;
        }

        // The probe runs before this step's head cube is created, so the new head does not detect
        // itself.
        if (Detects(Counters) == -1)
        {
            CancelInvoke();
            print ("Game Over");
            GameObject.Find ("Main Camera").audio.Stop ();
            Thread.Sleep (5000);
            EndStuff ();
        }

        //If the snake head hits the apple
        if (Detects(Counters) == 1)
        {
            audio.Play();
            Destroy(Apple);
            MakeApple();
            bodySize += growthRate;
            if (Rate > 0.1f)
            {
                // From 0.6 each apple takes off 0.05. The timer restarts with a full interval as
                // its delay, so the next move waits one whole new period.
                Rate -= 0.05f;
                CancelInvoke();
                InvokeRepeating("SnakeMove", Rate, Rate);
            }
        }

        GameObject SnakeHead;
        //Set Snake Head Location
        SnakeHead = GameObject.CreatePrimitive(PrimitiveType.Cube);
        SnakeHead.transform.position = Counters;
        body.AddFirst(SnakeHead);
        // After growth, trimming pauses until the count reaches the new size: with bodySize raised
        // from 5 to 6, the next step keeps all 6 cubes.
        if (body.Count > bodySize)
        {
            Destroy(body.Last.Value);
            body.RemoveLast();
        }
        print(body.Count);

    }

    int Detects(Vector3 pos)
    {
        // Only the first collider found decides the result: 0 for none, 1 for the apple, -1 for
        // anything else, body cubes included.
        Collider[] hitColliders = Physics.OverlapSphere(pos, 0.05f);
        if (hitColliders.Length == 0)
        {
            return 0;
        }

        else if (hitColliders[0].gameObject.name.Equals("Apple"))
        {
            return 1;
        }

        else
        {
            return -1;
        }
    }

    void EndStuff() {
        Application.LoadLevel ("Credits");
    }
}
