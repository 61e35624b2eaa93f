using UnityEngine;

public class moveUp : MonoBehaviour {
	public float Speed = 5.0f;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		
		// Scaled by deltaTime, so the object rises Speed units per second at any frame rate.
		transform.position += Vector3.up * Speed * Time.deltaTime;
		
	}
}
