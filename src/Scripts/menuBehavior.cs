using UnityEngine;

public class menuBehavior : MonoBehaviour {
	public int levelID = 1;

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnMouseDown()
	{
		// 500 is the level ID that quits the application instead of loading.
		if(levelID != 500)
		{
			Application.LoadLevel(levelID);
		}
		else if(levelID == 500)
		{
			Application.Quit();
		}
		
	}
}
