/*
 * Pulls bodies inside its trigger toward its center, except those tagged gravity, with a strength
 * that mouse hover changes.
 */
using UnityEngine;

public class gravitas : MonoBehaviour {
	public float gravStr = 100.0f;
	
	void OnMouseEnter()
	{
		gravStr = 20.0f;
		transform.localScale = new Vector3(10.0f, 10.0f, 10.0f);
	}
	
	void OnMouseExit()
	{
		gravStr = 40.0f;
		transform.localScale = new Vector3(4.0f, 4.0f, 4.0f);
	}
	
	void OnTriggerStay(Collider col)

	{
		if (col.gameObject.tag != "gravity")
		{
			// LookAt turns the other object toward this one, so its forward axis gives the pull
			// direction.
			col.transform.LookAt(this.gameObject.transform.position);
			col.rigidbody.AddForce(col.transform.forward * gravStr);
		}
	}
	
	void Start () {
	}
	
	void Update () {
	
	}
}
