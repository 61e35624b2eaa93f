/*
 * Drives one of two players, chosen by playerID, reading separate key and axis sets for player 1
 * and player 2. Each frame Update applies any pending knock-back, refreshes the fire cooldown,
 * then rotates and moves the object from input. Holding fire calls pulse to charge pulseStrength
 * while the pulse0 marker sits on the player. Releasing fire, or reaching the charge limit, calls
 * releasePulse, which spawns a pulse prefab carrying the charge as thrust and starts the cooldown.
 */
using UnityEngine;

public class AstroControls : MonoBehaviour {
	
	public int playerID = 1;
	public float Speed = 5.0f;
	/// <summary>
	/// Seconds after a release before Update restores canPulse; releasePulse zeroes pulseTimer and
	/// clears canPulse, so at most one pulse fires per half second.
	/// </summary>
	private float pulseCoolDown = 0.5f;
	private bool canPulse = true;
	public GameObject pulse0;
	public GameObject pulse1;
	public GameObject pulse2;
	public GameObject pulse12;
	private float pulseTimer;
	public float rotationSpeed = 1.0f;
	public float pulseStrength;
	public float buildUpSpeed = 0.5f;
	/// <summary>
	/// Charge at which pulse fires on its own; with buildUpSpeed 0.5 a held button reaches 3.0
	/// after six seconds.
	/// </summary>
	private float pulseLimit = 3.0f;
	public Material transparentBlue;

	private bool pushed = false;
	private Vector2 pushedDirection;
	private float countLimit = 1.0f;
	private float pushedcount = 0.0f;


	/// <summary>
	/// Receives the pulsePushed message that pulsevelocity sends with a unit direction; Update then
	/// slides the object for countLimit seconds.
	/// </summary>
	void pulsePushed(Vector2 given)
	{
		pushed = true;
		pushedDirection = given;
	}


	void Start () {
	}

	// Update is called once per frame
	void Update () {

		if(pushed)
		{
			if(pushedcount < countLimit)
			{
				// Each frame moves by the direction scaled by what remains of the one-second
				// window, so the push fades out: at pushedcount 0.25 the step is 0.75 of the
				// direction.
				transform.position += new Vector3(pushedDirection.x, pushedDirection.y, 0.0f)*(1.0f - pushedcount);


				pushedcount += 1.0f * Time.deltaTime;
			}
			else if(pushedcount >= countLimit)
			{
				pushedcount = 0.0f;
				pushed = false;
			}
		}

		pulseTimer += 1.0f * Time.deltaTime;


		if (pulseTimer >= pulseCoolDown && !canPulse)
		{
			canPulse = true;
		}
		


		if (playerID == 1)
		{
			transform.Rotate(Vector3.up, rotationSpeed * Input.GetAxis("Horizontal"));
		
			transform.Rotate(Vector3.right, rotationSpeed * Input.GetAxis("Vertical"));

			transform.Rotate(Vector3.up, rotationSpeed * Input.GetAxis("Horizontal2"));
			
			transform.Rotate(Vector3.right, rotationSpeed * Input.GetAxis("Vertical2"));




			// While fire is held and the cooldown is over, the marker stays on the player and
			// charge builds. After an auto-fire canPulse is false, so holding does nothing until
			// the cooldown passes.
			if ((Input.GetKey("joystick 1 button 0") || Input.GetKey("left shift")) && canPulse)
			{
				pulse0.transform.position = transform.position;
				pulse0.transform.localScale *= 0.999f;
				pulse();
			}
			else if (Input.GetKeyUp("joystick 1 button 0") || Input.GetKeyUp("left shift"))
			{
				// A release while cooling down, including just after an auto-fire, fires nothing
				// and plays nothing.
				if(canPulse)
				{
					releasePulse();
					audio.Play();
				}
			}


			// Movement is 10 × Speed units per second in each pressed direction, 50 at the
			// default, and opposite inputs cancel.
			if (Input.GetAxis("Horizontal") > 0.0f || Input.GetKey("d"))
			{
				transform.position += Vector3.right * Speed * Time.deltaTime * 10f;
			}
			if (Input.GetAxis("Horizontal") < 0.0f  || Input.GetKey("a"))
			{
				transform.position += Vector3.right * Speed * Time.deltaTime * -10f;
			}
			if (Input.GetAxis("Vertical") > 0.0f || Input.GetKey("w"))
			{
				transform.position += Vector3.up * Speed * Time.deltaTime * 10f;
			}
			if (Input.GetAxis("Vertical") < 0.0f || Input.GetKey("s"))
			{
				transform.position += Vector3.up * Speed * Time.deltaTime * -10f;
			}

		}




		
		else if (playerID == 2)
		{
			transform.Rotate(rotationSpeed*Input.GetAxis("VerticalII"), rotationSpeed*Input.GetAxis("HorizontalII"), 0.0f);


			
			if ((Input.GetKey("space") || Input.GetKey("joystick 2 button 0")) && canPulse)
			{
				pulse0.transform.position = transform.position;
				pulse0.transform.localScale *= 0.999f;
				pulse();
			}
			else if ((Input.GetKeyUp("space") || Input.GetKeyUp("joystick 2 button 0")) && canPulse)
			{
				releasePulse();
				audio.Play();
			}
			
			
			
			if (Input.GetAxis("HorizontalII") > 0.0f || Input.GetKey("right"))
			{
				transform.position += Vector3.right * Speed * Time.deltaTime * 10f;
				transform.Rotate(Vector3.up * -1.0f, rotationSpeed);
			}
			if (Input.GetAxis("HorizontalII") < 0.0f || Input.GetKey("left"))
			{
				transform.position += Vector3.right * Speed * Time.deltaTime * -10f;
				transform.Rotate(Vector3.up, rotationSpeed);
			}
			if (Input.GetAxis("VerticalII") > 0.0f || Input.GetKey("up"))
			{
				transform.position += Vector3.up * Speed * Time.deltaTime * 10f;
				transform.Rotate(Vector3.right * -1.0f, rotationSpeed);
			}
			if (Input.GetAxis("VerticalII") < 0.0f || Input.GetKey("down"))
			{
				transform.position += Vector3.up * Speed * Time.deltaTime * -10f;
				transform.Rotate(Vector3.right, rotationSpeed);
			}
			
			
			transform.Rotate(Vector3.up, rotationSpeed * Input.GetAxis("Horizontal2II"));
			transform.Rotate(Vector3.right, rotationSpeed * Input.GetAxis("Vertical2II"));

		}}



	void pulse()
	{
		pulseStrength += 1.0f * Time.deltaTime * buildUpSpeed;
		if (pulseStrength >= pulseLimit)
		{
			releasePulse();
			canPulse = false;
		}
	}
	void releasePulse()
	{
		// The marker is parked at (1000, 1000) and its scale is reset, undoing the 0.999 per-frame
		// shrink applied while charging.
		pulse0.transform.position = new Vector3(1000.0f, 1000.0f, 0.0f);
		if (playerID == 1)
		{
			// The charge is set on the prefab before it is cloned, so the spawned pulse starts
			// with thrust 0.5 plus the charge, 3.5 at full charge.
			pulse1.GetComponent<pulsevelocity>().thrust = 0.5f + pulseStrength;
			
			pulse1.renderer.material = transparentBlue;
			
			pulse0.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			Instantiate(pulse1, transform.position, transform.rotation);
			
		}
		else if (playerID == 2)
		{
			pulse12.GetComponent<pulsevelocity>().thrust = 0.5f + pulseStrength;
			
			pulse12.renderer.material = transparentBlue;
			
			pulse0.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
			Instantiate(pulse12, transform.position, transform.rotation);
		}
		pulseStrength = 0.0f;
		pulseTimer = 0.0f;
		
		canPulse = false;
	}
}
