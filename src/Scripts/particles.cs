/*
 * Sets up and runs a meteor. Start picks a target core by name, sizes the meteor from that core's
 * stage and density, sets a stage tag and color, and launches it toward the core. Free meteors
 * expire after 20 seconds. Attached ones join a core's cluster, add their density to it, and
 * vanish when the core's stage moves past them.
 */
using UnityEngine;
using System;

public class particles : MonoBehaviour {


	public GameObject blackie;
	public int taggy = 1;
	public float density;
	Vector3 thisvelocity;
	public  bool showTheD;
	public bool connected = false;
	private float timer = 0.0f;


	void OnGUI () {
		if(showTheD){
			// The label sits 20 pixels per world unit from screen center, with y flipped for GUI
			// coordinates.
			GUI.Box(new Rect (Screen.width/2 + transform.position.x * 20f,
			                  Screen.height/2 - transform.position.y * 20f, 
			                  100,30), "d: " + density);
		}

	}

	void Start () {
		if(gameObject.name.StartsWith("Meteor"))
		{
			blackie = GameObject.Find("core");
		}
		// Names starting with Meteor2 also match Meteor, so this second check overrides the first.
		if(gameObject.name.StartsWith("Meteor2"))
		{
			blackie = GameObject.Find("core2");
		}
		
		var coreStage = blackie.GetComponent<core>().stage;
		
		// At stage 1 with totalDensity 0, this gives 1 to 1.25 plus 0.25, so 1.25 to 1.5.
		density = UnityEngine.Random.Range(1f,1f+coreStage/4f) + coreStage/4f + blackie.GetComponent<core>().totalDensity/40f;
		transform.localScale = new Vector3(density/2, density/2, density/2);
		
		
		rigidbody.mass = density;
		
		// The int overload excludes the upper bound, so a meteor is the core's stage or one above,
		// capped at 4.
		var meteorStage = UnityEngine.Random.Range(coreStage, 2+coreStage);
		if(meteorStage > 4) meteorStage = 4;
		taggy = meteorStage;
		if(meteorStage == 1)
		{
			renderer.material.color = Color.yellow;
		}
		if(meteorStage == 2)
		{
			renderer.material.color = Color.red;
		}
		if(meteorStage == 3)
		{
			renderer.material.color = new Color(0.54509807f, 0.27058825f, 0.07450981f);
		}
		if(meteorStage > 3)
		{
			renderer.material.color = Color.blue;
		}
		
		thisvelocity = new Vector3(blackie.transform.position.x - transform.position.x, blackie.transform.position.y - transform.position.y, 0.0f).normalized;
		thisvelocity.x += UnityEngine.Random.Range(-20.0f, 20.0f)/100.0f;
		thisvelocity.y += UnityEngine.Random.Range(-20.0f, 20.0f)/100.0f;
		// Heavier meteors move slower: density 1.5 gives a speed of about 2 toward the core, off
		// by up to 0.2 per axis.
		rigidbody.velocity = thisvelocity*3/density;
	}

	void Update () {

		if(!connected)
		{
			timer += Time.deltaTime;
			if(timer >= 20.0f)
			{
				Destroy(gameObject);
			}
		}
		
		// Once the core advances, meteors attached at the old stage are removed, while their
		// density stays counted.
		if(connected && transform.parent.GetComponent<core>().stage != taggy)
		{
			Destroy (gameObject);
		}
	}


	void OnCollisionEnter(Collision col)
	{
		
		// A free meteor touching an attached one joins that core if the core is still at its
		// stage, adding its density the same way core does.
		if(col.gameObject.name.StartsWith("Meteor") && !connected && col.gameObject.GetComponent<particles>().connected && 
		   col.transform.parent.GetComponent<core>().stage == taggy)
		{
			transform.SetParent(col.transform.parent, true);
			
			
			rigidbody.velocity = Vector3.zero;
			rigidbody.isKinematic = true;

			
			connected = true;
			
			transform.parent.GetComponent<core>().totalDensity += density;
			transform.parent.GetComponent<core>().levelprogress += density;
			density = 0.0f;
			
		}
		
	}
	
	void OnTriggerStay(Collider other)
	{
		
		if(other.gameObject.name.StartsWith("eventhorizon"))
		{
			
			
			
			// The pull grows with the core's totalDensity as 1 plus dens/20, so 3 at density 40.
			var dens = other.transform.parent.GetComponent<core>().totalDensity;
			gameObject.rigidbody.AddForce((new Vector3(other.transform.position.x-transform.position.x, 
			                                           other.transform.position.y-transform.position.y, 0.0f).normalized)
			                              *(1.0f+(dens/20.0f)));
			
		}
		
	}
}
