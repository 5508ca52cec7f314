/*
 * When Octave enters this trigger, it reports completion to LevelLoader, which loads the next
 * scene after its proceed delay.
 */
using UnityEngine;

public class RollCredits : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			//ROLL CREDITS AND MUSIC!
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().CompletedLevel();
		}
	}
	
	void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "exclamationmark2.png");
    }
}
