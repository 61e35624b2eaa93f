using UnityEngine;

public class visualcueball : MonoBehaviour {
	GameObject player;
	// Use this for initialization
	void Start () {
		player = GameObject.Find("Astronaut1");
	}
	
	// Update is called once per frame
	void Update () {
		// Visible only while Astronaut1's charge is at least 0.1.
		if(player.GetComponent<AstroControls>().pulseStrength >= 0.1f)
		{
			renderer.enabled = true;
		}
		else
		{
			renderer.enabled = false;
		}
	}
}
