/*
 * Moves a spawner around a circle of radiusdistance about the origin. It drops type1 clones at its
 * position, first after 1 to 3 seconds, then every 3 to 6.
 */
using UnityEngine;

public class movespawner : MonoBehaviour {
	public float radiusdistance;
	public float degreestart;
	float thistime;

	float spawningtime;
	float spawntimer;
	public GameObject type1;
	public GameObject type2;

	// Use this for initialization
	void Start () {
		transform.position = new Vector3(radiusdistance, 0.0f, 0.0f);

		spawningtime = Random.Range(1.0f, 3.0f);
	}
	
	// Update is called once per frame

	void Update () {
		thistime += Time.deltaTime;

		spawntimer += Time.deltaTime;
		if(spawntimer >= spawningtime)
		{
			spawningtime = Random.Range(3.0f, 6.0f);
			spawntimer = 0.0f;
			Instantiate(type1, transform.position, transform.rotation);
		}


		if(thistime >= 12.0f)
		{
			thistime = 0.0f;
		}

		// The angle advances 30 degrees per second plus the offset; thistime wraps at 12 seconds,
		// which is one full turn.
		float degreestartR = (thistime + degreestart)*30.0f*Mathf.Deg2Rad;

		transform.position = new Vector3(Mathf.Cos(degreestartR)*radiusdistance, Mathf.Sin(degreestartR)*radiusdistance, 0.0f);
		
	}
}
