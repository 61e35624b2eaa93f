using UnityEngine;

public class nudgerotate : MonoBehaviour {
	public Vector3 nudge;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
		// Rotates by nudge degrees every frame, so the spin speed depends on frame rate.
		transform.Rotate(nudge);
	}
}
