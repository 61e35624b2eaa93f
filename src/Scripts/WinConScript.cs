/*
 * Shows the end-of-game screen: the winner's banner, a quote and a menu button, each spawned at a
 * fixed height.
 */
using UnityEngine;

public class WinConScript : MonoBehaviour {

	public GameObject play1Wins;
	public GameObject play2Wins;
	public GameObject winQuote;
	public bool gameWon = false;
	public GameObject menuButton;

	public void gameEnds(int playerID)
	{
		// core calls this every frame once over its limit, so gameWon keeps the screen from being
		// spawned again.
		if(!gameWon)
		{
			if(playerID == 1)
			{
				Instantiate(play1Wins, new Vector3(0,15,0), transform.rotation);
			}
			if(playerID == 2)
			{
				Instantiate(play2Wins, new Vector3(0,15,0), transform.rotation);

			}
			Instantiate(winQuote, new Vector3(0,-8,0), transform.rotation); 
			Instantiate(menuButton, new Vector3(0,-25,0), transform.rotation);
			gameWon = true;

		}
	}

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
