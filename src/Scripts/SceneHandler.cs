/*
 * When showHandler is set, shows an overlay that labels the loaded scene and steps to the previous
 * or next build index. One instance survives scene loads.
 */
using UnityEngine;

public class SceneHandler : MonoBehaviour {

	public bool showHandler = false;
	int currentScene;
	
	void OnGUI()
	{
		currentScene = Application.loadedLevel;
		if(showHandler)
		{
			if (currentScene == 0)
			{
				GUI.Box(new Rect(10,10,100,90), "0. MenuScene");
			}
			
			if (currentScene == 1)
			{
				GUI.Box(new Rect(10,10,100,90), "1. CutScene");
			}

			if (currentScene == 2)
			{
				GUI.Box(new Rect(10,10,100,90), "2. MainScene");
			}






			// The back button is hidden at index 0 and the forward button at the last index, so
			// loads stay in range.
			if(currentScene != 0) {
				if(GUI.Button(new Rect(20,40,80,20), "<<"))
				{
					currentScene--;
					Application.LoadLevel(currentScene);
				  
				}
			}

			if(currentScene != (Application.levelCount - 1)) {
				if(GUI.Button(new Rect(20,70,80,20), ">>"))
				{
					currentScene++;
					Application.LoadLevel(currentScene);
				}
			}
		}
	}


	public void Awake() {
		DontDestroyOnLoad(this);
		// After a load, the copy placed in the new scene finds the surviving one and destroys
		// itself.
		if (FindObjectsOfType(GetType()).Length > 1) {
			Destroy(gameObject);
		}
	}

	void Start () {
	}

	void Update () {
	}

}
