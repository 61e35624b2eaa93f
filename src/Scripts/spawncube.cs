using UnityEngine;

public class spawncube : MonoBehaviour {
	public GameObject cubey;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// GetKeyDown fires once per press, so each press spawns one cube.
		if(Input.GetKeyDown(KeyCode.F))
		{
		Instantiate(cubey, transform.position, transform.rotation);
		}
	}
}
