using UnityEngine;

public class SphereSpawner : MonoBehaviour {

	private float lastspawn;
	private float timebetweenspawns;
	
	public GameObject sphere;
	// Use this for initialization
	void Start () {
		// Starting from the current time delays the first spawn by about a second.
		lastspawn = Time.time;
		timebetweenspawns = 1.0f; //one every second
	}
	
	// Update is called once per frame
	void Update () {
		if(lastspawn + timebetweenspawns < Time.time){
			// The integer overload of Random.Range excludes its maximum, so x is a whole number
			// from -6 to 5.
			Object.Instantiate(sphere, new Vector3(Random.Range(-6, 6), 40, 40), Quaternion.identity);
			lastspawn = Time.time;
		}
	}
}
