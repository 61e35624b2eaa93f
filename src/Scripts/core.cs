/*
 * Grows a player's core through stages 1 to 4 by absorbing meteors whose stage matches its own.
 * Collisions add a meteor's density to totalDensity and levelprogress. Update maps the stage to a
 * density cap and a color, advances the stage when the cap is met, and ends the game once
 * totalDensity passes 100.
 */
using UnityEngine;

public class core : MonoBehaviour {
	
	public int stage = 1;
	public GameObject horizon;
	public float totalDensity;
	public float coreMaxDensity = 10.0f;
	public AudioClip explosion;
	public float changeto;
	
	private float levelrequirement = 10.0f;
	public float barratio;
	public float levelprogress;
	public bool resetme;

	public int playerID;

	public GameObject mePlaya;
	public GameObject winCondition;


	// Use this for initialization
	void Start () {
		
		
	}
	
	// Update is called once per frame
	void Update () {
		
		if(totalDensity > 100)
		{
			// This is sent every frame while over 100; WinConScript ignores repeats.
			int winnerPlayer = mePlaya.GetComponent<AstroControls>().playerID;
			winCondition.SendMessage("gameEnds", winnerPlayer);
		}
		
		if (stage == 1)
		{
			coreMaxDensity = 10.0f;
			renderer.material.color = new Color(0.0f, 1.0f, 0.6392157f);
		}
		if (stage == 2)
		{
			coreMaxDensity = 30.0f;
			renderer.material.color = Color.yellow;
		}
		if (stage == 3)
		{
			coreMaxDensity = 60.0f;
			renderer.material.color = Color.red;
		}
		if (stage == 4)
		{
			coreMaxDensity = 100.0f;
			renderer.material.color = new Color(0.54509807f, 0.27058825f, 0.07450981f);
		}
		
		
		// The ratio uses the requirement from the previous frame, before it is refreshed. At stage
		// 2 that is 20, so 10 progress gives 0.5 for progressbar.
		barratio = levelprogress/levelrequirement;
		levelrequirement = stage * 10;
		
		// At stage 1, reaching 10 moves to stage 2, whose cap of 30 applies next frame; stage 4
		// never advances.
		if (totalDensity >= coreMaxDensity && stage < 4)
		{
			stage++;
			nextLayer();
			levelprogress = 0;
			audio.PlayOneShot(explosion);
		}
	}
	
	void nextLayer()
	{
		transform.localScale = transform.localScale * 1.25f;
	}
	
	void OnCollisionEnter(Collision col)
	{
		
		if (col.gameObject.name == "LeftWall")
		{
			// Touching a wall wraps the core to the opposite side, 135 units across or 75 units
			// vertically.
			transform.position += new Vector3(135.0f, 0.0f, 0.0f);
		}
		
		if (col.gameObject.name == "RightWall")
		{
			transform.position -= new Vector3(135.0f, 0.0f, 0.0f);
		}
		
		if (col.gameObject.name == "TopWall")
		{
			transform.position -= new Vector3(0.0f, 75.0f, 0.0f);
		}
		
		if (col.gameObject.name == "BottomWall")
		{
			transform.position += new Vector3(0.0f, 75.0f, 0.0f);
		}
		
		
		// Only free meteors of the current stage stick. Zeroing their density afterwards means any
		// later addition of it adds nothing.
		if (col.gameObject.name.StartsWith("Meteor") && col.gameObject.GetComponent<particles>().taggy == stage && col.transform.parent == null)
		{
			col.gameObject.transform.parent = gameObject.transform;
			col.rigidbody.velocity = Vector3.zero;
			col.rigidbody.isKinematic = true;
			totalDensity += col.gameObject.GetComponent<particles>().density;
			levelprogress += col.gameObject.GetComponent<particles>().density;
			col.gameObject.GetComponent<particles>().connected = true;
			col.gameObject.GetComponent<particles>().density = 0.0f;

		}
		
	}

}
