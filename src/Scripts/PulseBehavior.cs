/*
 * Makes a pulse effect follow its owner, found by tag from pulseID, grow every frame, and destroy
 * itself after deathTime seconds when dies is set.
 */
using UnityEngine;

public class PulseBehavior : MonoBehaviour {
	public float lifeTime;
	private GameObject player;
	public float growSpeed = 0.125f;
	public float deathTime = 0.5f;
	public bool dies = true;
	public int pulseID = 1;


	// Use this for initialization
	void Start () {
		if (pulseID == 1){
			player = GameObject.FindGameObjectWithTag("play1");
		}
		else if (pulseID == 2){
			player = GameObject.FindGameObjectWithTag("play2");
		}
	}
	
	// Update is called once per frame
	void Update () {
		lifeTime += 1.0f * Time.deltaTime;

		gameObject.transform.position = player.transform.position;
		// Per-frame growth rises with the stage of the owner's core component: 0.5 at stage 1,
		// 1.125 at stage 3.
		growSpeed = 0.5f * Mathf.Pow(1.5f, player.GetComponent<core>().stage - 1);
		transform.localScale += new Vector3 (growSpeed, growSpeed, growSpeed);
		if (lifeTime >= deathTime && dies)
		{
			Destroy (gameObject);
		}

	}
}
