using UnityEngine;

public class SphereDetection : MonoBehaviour {

    public float sampleRate = 10;

	// Use this for initialization
	void Start () {
        // With the default sampleRate of 10, the check runs every 0.01 seconds.
        InvokeRepeating ("Detects", 0, 0.1f / sampleRate);
	}
	
	void FixedUpdate () {
	}

    void Detects() {
        Collider[] hitColliders = Physics.OverlapSphere (transform.position, 2);
        for (int i = 0; i < hitColliders.Length; i++) {
            print(hitColliders[i].gameObject.name);
            hitColliders[i].gameObject.transform.rigidbody.velocity = new Vector3(0.0f, 1.0f, 0.0f);
        }
   }
}
