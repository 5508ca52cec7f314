using UnityEngine;

public class ChaseActivateTrigger : MonoBehaviour
{

	// Use this for initialization
	void Start ()
	{
	
	}
	

	//On Trigger entered by Octave (in level2), activate Chase
	//For if chases do not end in loss, see chase script
	void OnTriggerEnter(Collider other)
	{
		// The match is by object name, so the player object must be named exactly Octave.
		if(other.name.Equals("Octave"))
		{

			// Music switches to chase before the timer starts. Both lookups need objects with
			// these exact names in the scene.
			GameObject.Find("BackgroundMusicManager").GetComponent<BackgroundMusicManager>().PlaySound("chase");

			GameObject.Find("ChaseManager").GetComponent<ChaseManager>().StartChase();

			Destroy(gameObject); //destroys the trigger to prevent repeats
		}

	}

	//rendering red exclamation mark noting presence of Trigger for debugging - can be toggled to show all effect


	void OnDrawGizmos() {
		Gizmos.DrawIcon (transform.position, "exclamationmark2.png");
	}
}
