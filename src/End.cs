using UnityEngine;

public class End : MonoBehaviour {
	
	// Update is called once per frame
	void Update () {
	    // Application.Quit has no effect in the editor, only in a built player.
	    if (Input.GetKeyDown (KeyCode.Escape)) {
            Application.Quit ();
        }
	}
}
