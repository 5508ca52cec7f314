/*
 * Each late update, moves to the object named Octave, spins around the vertical axis, and shows
 * only as many objects tagged FloatingNote as the Octave's OctaveStatus reports notes, hiding the
 * rest.
 */
using UnityEngine;

public class FloatingNotes : MonoBehaviour {

	public float rotationspeed;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

	}

	void LateUpdate(){
		GameObject octave = GameObject.Find ("Octave");
		if (octave != null) {
			transform.position = octave.transform.position;
		}

		Vector3 myrotation = transform.rotation.eulerAngles;
		myrotation.y = myrotation.y + rotationspeed * Time.deltaTime;
		// Keeps yaw below 360; for example 355 plus 10 becomes 5.
		if (myrotation.y >= 360){
			myrotation.y = myrotation.y - 360;
		}
		transform.rotation = Quaternion.Euler(myrotation);

		if (octave == null) {
			return;
		}
		OctaveStatus status = octave.GetComponent<OctaveStatus> ();

		int amountnotes = status.GetAmountOfNotes ();

		GameObject[] floatingnotes = GameObject.FindGameObjectsWithTag ("FloatingNote");
		for (int n = 0; n < floatingnotes.Length; n++) {
			// The first amountnotes entries of the found array are shown.
			if (n < amountnotes){
				floatingnotes[n].renderer.enabled = true;
			}
			else{
				floatingnotes[n].renderer.enabled = false;
			}
		}

	}
}
