/*
 * A navigation node that tracks its straight-line distance to Octave, holds the links to its
 * neighbour waypoints and tests its line of sight to Octave. WaypointManager fills linkedwaypoints
 * in its Start, after this Awake has created the list. It also reads distancetooctave as its
 * search heuristic.
 */
using UnityEngine;

public class Waypoint : MonoBehaviour {

	public int section;
	public WaypointLinks linkedwaypoints;
	public float distancetooctave; 

	void Awake(){
		linkedwaypoints = new WaypointLinks();
	}
		
	// Use this for initialization
	void Start () {
		CalculateDistanceToOctave ();
	}
	
	// Update is called once per frame
	void Update () {
		// Recomputed every frame so the heuristic follows Octave. If Octave is not found, the last
		// value is kept.
		CalculateDistanceToOctave ();
	}
	
	void CalculateDistanceToOctave(){
	GameObject octgameobject = GameObject.Find ("Octave");
	if (octgameobject != null) {
		distancetooctave = new Vector3(octgameobject.transform.position.x - transform.position.x, octgameobject.transform.position.y - transform.position.y, octgameobject.transform.position.z - transform.position.z).magnitude;
}	
	}
	
	public bool CanSeeOctave(){
	Vector3 octaveposition = GameObject.Find("Octave").transform.position;
	Vector3 direction = new Vector3(octaveposition.x - this.transform.position.x, octaveposition.y - this.transform.position.y, octaveposition.z - this.transform.position.z);
	RaycastHit[] hit = Physics.RaycastAll(this.transform.position, direction, direction.magnitude );
		
	// The ray ends on Octave and is expected to hit it. After discounting Enemy hits, exactly 1
	// means a clear line, more means something blocks it, and 0 is logged as an error.
	int octohits = hit.Length;
	for(int i = 0; i < hit.Length; i++){
			if(hit[i].transform.tag.Equals("Enemy")){
			octohits--;
		}
	}
		if(this.name.Equals("Waypoint16")){
			for(int j = 0; j < hit.Length; j++){
			
			}
		}	
		if (octohits == 1) {
			return true;
		}
		else if (octohits > 1) {
			return false;
		} 
		Debug.LogError ("Waypoint couldn't even see Octave in CanSeeOctave");
		return false;
	}
	
	void OnDrawGizmos(){
	Gizmos.DrawIcon(transform.position, "waypoint.png");
	}
}
