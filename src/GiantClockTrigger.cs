/*
 * Starts the clock boss encounter when the object named Octave enters this trigger. It plays the
 * boss music and destroys every Enemy-tagged object. It then enables each GiantClockMobSpawner,
 * raises GiantClock's attack range to 200 and removes the six named Bossjump objects. Finally it
 * activates the rising water and destroys itself, so the sequence runs once.
 */
using UnityEngine;

public class GiantClockTrigger : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other){
		if (other.name.Equals ("Octave")) {
			GameObject.Find("BackgroundMusicManager").GetComponent<BackgroundMusicManager>().PlaySound("levelbossclock");
			GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
			for(int i = 0; i < enemys.Length; i++){
				Destroy(enemys[i]);
			}
			GameObject[] mobspawners = GameObject.FindGameObjectsWithTag("GiantClockMobSpawner");
			for(int j = 0; j < mobspawners.Length; j++){
				mobspawners[j].GetComponent<GiantClockMobSpawner>().enabled = true; 
			}
			GameObject.Find("GiantClock").GetComponent<GiantClock>().attackrange = 200;
			Destroy (GameObject.Find("Bossjump1a"));
			Destroy (GameObject.Find("Bossjump1b"));
			Destroy (GameObject.Find("Bossjump1c"));
			Destroy (GameObject.Find("Bossjump2a"));
			Destroy (GameObject.Find("Bossjump2b"));
			Destroy (GameObject.Find("Bossjump2c"));
			GameObject.Find ("Daylight Water").GetComponent<WaterMoveUp> ().ActivateWater (); 
			Destroy(gameObject);
		}
	}
	
	void OnDrawGizmos(){
	Gizmos.DrawIcon(transform.position, "exclamationmark2.png");
	}
}
