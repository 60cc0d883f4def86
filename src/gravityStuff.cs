using UnityEngine;

public class gravityStuff : MonoBehaviour {

	/// <summary>
	/// Not read anywhere in this class.
	/// </summary>
	public float GConstant;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
