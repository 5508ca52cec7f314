/*
 * Starts the boss fight the first time a collider named Octave enters this trigger. It switches
 * the music, removes existing enemies, enables the boss mob spawners and places a wall. It then
 * activates the boss and destroys itself, so it never fires again.
 */
using UnityEngine;

public class BoredGuestOfHonorTrigger : MonoBehaviour {
	
	public GameObject wall;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other) {
		if(other.name.Equals("Octave")) {
			GameObject.Find("BackgroundMusicManager").GetComponent<BackgroundMusicManager>().PlaySound("boredguest");
			
			GameObject[] mobs = GameObject.FindGameObjectsWithTag("Enemy");
			for(int i=0; i<mobs.Length; i++) {
				Destroy (mobs[i]);
			}
			
			GameObject[] spawners = GameObject.FindGameObjectsWithTag("BoredGuestOfHonorMobSpawner");
			for(int i=0;i<spawners.Length;++i) {
				spawners[i].GetComponent<BoredGuestOfHonorMobSpawner>().enabled = true;
			}
			
			// The wall goes to a fixed world position, not one relative to this trigger.
			Instantiate(wall,new Vector3(309, 40, 128),Quaternion.identity);
			GameObject boss = GameObject.FindGameObjectWithTag("BoredGuestOfHonor");
			boss.GetComponent<BoredGuestOfHonor>().ActivateBossFight();
			Destroy (this.gameObject);
		}
	}
	
	void OnDrawGizmos() {
        // Draws the enemy spawn at where the spawner is.
        Gizmos.DrawIcon(this.transform.position, "exclamationmark2.png");
    }
}
