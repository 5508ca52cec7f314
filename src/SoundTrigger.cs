using UnityEngine;

public class SoundTrigger : MonoBehaviour {
	public float timebetweenplays;
	private float lastplayed;
	// Use this for initialization
	void Start () {
		// This large negative start lets the first entry play whatever timebetweenplays is.
		lastplayed = -99999;
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnTriggerEnter(Collider other){
		// Only a collider named "Octave" triggers the sound, at most once per timebetweenplays
		// seconds.
		if(other.name.Equals("Octave") && lastplayed + timebetweenplays < Time.time){
			GetComponent<AudioSource>().Play();
			lastplayed = Time.time;			
		}
	}
	
	void OnDrawGizmos() {
     	Gizmos.DrawIcon (transform.position, "note.png");
 	}
}
