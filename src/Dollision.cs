/*
 * Destroys each object this object collides with, unless that object is named Hole, and logs the
 * collision.
 */
using UnityEngine;

public class Dollision : MonoBehaviour {

    public float speed;
	
	// Update is called once per frame
	void Update () {
	}

    void OnCollisionEnter(Collision col) {
        System.Console.WriteLine ("Collided with game object:");
        if (col.gameObject.name != "Hole") {
            print ("Collided with game object:");
            print (col.gameObject);
            Destroy (col.gameObject);
        }
    }
}
