using UnityEngine;

public class AbsorbSeeker : MonoBehaviour {

	public float travelspeed;
	private GameObject octave;

	public float rangetoterminate;

	void Start () {
		octave = GameObject.Find("Octave");
		if(octave == null)
		{
			Debug.LogError("Absorbseeker couldn't find Octave!");	
		}
	}
	
	void Update () {
		//Look for Octave to include it
		Vector3 toOctave = octave.transform.position - transform.position;
		// Each orb grants one NewFloatSpell when it comes within rangetoterminate of Octave.
		if(toOctave.magnitude < rangetoterminate)
		{
			//Transfer it's new value and destroy
			OctaveStatus status = octave.GetComponent<OctaveStatus>();
			status.NewFloatSpell();
			
			Destroy(gameObject);


		}

		// Normalising keeps the speed at travelspeed units per second whatever the distance.
		toOctave.Normalize();
		//Pathfind Absorbseeker to the Octave
		transform.Translate(toOctave*travelspeed*Time.deltaTime,Space.World);
	}
}
