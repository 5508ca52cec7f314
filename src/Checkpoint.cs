using UnityEngine;

//checks and saves progress outside alloted level progress
//Contains variable for number triggered
public class Checkpoint : MonoBehaviour {
	/// <summary>
	/// Checkpoint number passed to ProgressManager; an object named ProgressManager must exist when
	/// Octave enters.
	/// </summary>
	public int checkpoint;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	//saves Octave's progress at designated level and checkpoint (checkpoints follow level)
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			GameObject.Find("ProgressManager").GetComponent<ProgressManager>().SaveOctaveToCheckpoint(checkpoint);
		}

	}

	//For debugging, checkpoint icon can be toggled active for number of checkpoints in level
	void OnDrawGizmos() {
		Gizmos.DrawIcon (transform.position, "checkpoint.png");
	}
}
