using UnityEngine;

public class KeyboardAudio : MonoBehaviour {
	public float timebetweenplays;
	float lastplayed;

	// Use this for initialization
	void Start () {
		// A large negative start lets the first entry play for any realistic timebetweenplays.
		lastplayed = -99999f;
	}
	
	// Update is called once per frame
	void Update () {
		
	}

	//plays sound on Octave trigger at defined intervals
	void OnTriggerEnter(Collider other)
	{
		// Entries closer together than timebetweenplays seconds are ignored and do not restart the
		// gap.
		if(other.name.Equals("Octave") && lastplayed + timebetweenplays < Time.time)
		{
			GetComponent<AudioSource>().Play();
			lastplayed = Time.time;
		}


	}
}
