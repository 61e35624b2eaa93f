/*
 * Applies a spawned pulse's effect on contact. Free meteors get a velocity kick, and free objects
 * named core get a pulsePushed message, both directed away from the pulse center in the XY plane.
 */
using UnityEngine;


public class pulsevelocity : MonoBehaviour {
	public float thrust;
	Vector3 origin;
	Vector3 target;
	Vector2 direction;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}


void OnTriggerEnter(Collider col)
{
			if(col.gameObject.name.Contains("Meteor") && col.transform.parent == null)
			{
				origin = transform.position;
				target = col.transform.position;
				direction = new Vector2(target.x-origin.x, target.y-origin.y).normalized;
			// The kick is ten times thrust along the direction, 35 units per second at thrust 3.5.
			col.rigidbody.velocity += new Vector3(thrust*direction.x, thrust*direction.y, 0.0f)*10;
			}

			if(col.gameObject.name.Contains("core") && col.transform.parent == null)
			{
			origin = transform.position;
			target = col.transform.position;
			direction = new Vector2(target.x-origin.x, target.y-origin.y).normalized;
			col.SendMessage("pulsePushed", direction);

			}


	}
}
