/*
 * Steers an enemy toward the object named Octave by writing a velocity into its CharacterMotor.
 * MoveTowardsOctave heads straight for Octave when DirectLineToOctave finds a clear line.
 * Otherwise it asks WaypointManager for a waypoint path at most once per updatepathtime seconds,
 * and between requests it follows the cached list, dropping each waypoint once it is within
 * waypointradiusproceed. The cached list and the time of the last request are the only state kept
 * between calls.
 */
using UnityEngine;
using System.Collections.Generic;

public class AIPathFinder : MonoBehaviour {
	
	public float updatepathtime = 1.0f;

	/// <summary>
	/// Time.time of the last WaypointManager request; direct-line moves do not update it.
	/// </summary>
	private float lastpathupdate;
	
	public float waypointradiusproceed = 1.0f;
	private List<GameObject> lastfoundpath;
	
	/// <summary>
	/// Returns the cached list itself, so callers see waypoints removed as the enemy advances.
	/// </summary>
	public List<GameObject> Lastfoundpath {
		get {
			return lastfoundpath;
		}
	}
	
	// Use this for initialization
	void Start () {
		// A far-past value makes the first blocked-line call request a path at once: with
		// updatepathtime 1, -999999 + 1 is below any Time.time.
		lastpathupdate = -999999;
		lastfoundpath = new List<GameObject>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Returns false only while steering toward a waypoint. It returns true when going straight at
	/// Octave, when a request finds no path (motor input left unchanged), and when the cached path
	/// is empty or used up (motor input zeroed).
	/// </summary>
	public bool MoveTowardsOctave(float movementspeed) {
		bool foundpath= false;
		
		CharacterMotor motor = this.gameObject.GetComponent<CharacterMotor>();
		if(DirectLineToOctave()) {
			Vector3 pos = GameObject.Find("Octave").transform.position;
			// Keeps the vertical offset, so the direct move can point up or down; waypoint moves
			// below use only x and z.
			Vector3 octavepositionvector = new Vector3(pos.x - this.transform.position.x,
				                                                                  pos.y - this.transform.position.y,
				                                                                  pos.z - this.transform.position.z);
			//make it into a unit vector
			octavepositionvector.Normalize();
			//movement speed is the length of this vector
			
			octavepositionvector *= movementspeed;
			
			motor.inputMoveDirection = octavepositionvector;
			foundpath = true;
		}
		else if(lastpathupdate + updatepathtime < Time.time) {
			Vector3 pos = GameObject.Find("Octave").transform.position;
			
			List<GameObject> path = GameObject.Find("WaypointManager").GetComponent<WaypointManager>().GetPath(this.transform.position,pos);
			
			if(path.Count>0) {
				lastfoundpath = path;
				
				Vector3 nextwaypoint = path[0].transform.position;
				
				Vector3 nextwaypointposition = new Vector3(	nextwaypoint.x - this.transform.position.x,
					                                                          0,
					                                                          nextwaypoint.z - this.transform.position.z);
				nextwaypointposition.Normalize();
				
				nextwaypointposition *= movementspeed;
				
				motor.inputMoveDirection = nextwaypointposition;
				foundpath = false;
			}
			else {
				lastfoundpath = new List<GameObject>();
				foundpath = true;
			}
			lastpathupdate = Time.time;
		}
		else {
			if(lastfoundpath.Count>0) {
				Vector3 nextwaypointoffset = new Vector3(	lastfoundpath[0].transform.position.x - this.transform.position.x,
					                                                      	 0,
					                                                      	 lastfoundpath[0].transform.position.z - this.transform.position.z);
				// Distance is measured in the horizontal plane, and at most one waypoint is
				// dropped per call. For example, radius 1 and offset (0.6, 0, 0.6), length about
				// 0.85, drops it and steers at the next one.
				if(nextwaypointoffset.magnitude < waypointradiusproceed) {
					lastfoundpath.RemoveAt(0);//remove it from the path but don't change the upadte time, lets get there as fast as possible!
				}
				
				if(lastfoundpath.Count>0) {
					Vector3 nextwaypoint = lastfoundpath[0].transform.position;
					Vector3 nextwaypointposition = new Vector3(nextwaypoint.x - this.transform.position.x,
						                                                              0,
						                                                              nextwaypoint.z - this.transform.position.z);
					nextwaypointposition.Normalize();
					
					nextwaypointposition *= movementspeed;
					
					motor.inputMoveDirection = nextwaypointposition;
					foundpath = false;
				}
				else {
					motor.inputMoveDirection = Vector3.zero;
					foundpath = true;
				}
			}
			else {
				motor.inputMoveDirection = Vector3.zero;
				foundpath = true;
			}
		}
		
		return foundpath;
	}
	
	private bool DirectLineToOctave() {
		
		Vector3 pos = GameObject.Find("Octave").transform.position;
		Vector3 octavepositionvector = new Vector3(pos.x - this.transform.position.x,
						                                                  pos.y - this.transform.position.y,
						                                                  pos.z - this.transform.position.z);
		RaycastHit[] hits;
		
		hits = Physics.RaycastAll(this.transform.position,octavepositionvector,octavepositionvector.magnitude);
		
		// Starts from the hit count and subtracts hits tagged Enemy, Attack, Checkpoint or
		// SoundTrigger, so those never block the line.
		int Rayresult = hits.Length;
		for(int i=0;i<hits.Length;i++) {
			if(hits[i].transform.tag.Equals("Enemy") || hits[i].transform.tag.Equals("Attack")) {
				Rayresult--;
			}
			else if(hits[i].transform.tag.Equals("Checkpoint")) {
				Rayresult--;
			}
			else if(hits[i].transform.tag.Equals("SoundTrigger")) {
				Rayresult--;
			}
		}
		
		// One remaining hit still counts as clear; three hits with one tagged Checkpoint leave 2
		// and return false.
		if(Rayresult < 2) {
			return true;
		}
		
		
		return false;
	}
	
	public bool IsOctaveWithinAttackRadius(float aggroradius) {
		GameObject octave = GameObject.Find("Octave");
		
		Vector3 thispos = this.transform.position;
		Vector3 pos = octave.transform.position;
		
		// Full 3D distance with a strict test: an offset of (3, 0, 4) is 5 long, so a radius of 5
		// returns false.
		float distance = Mathf.Sqrt((pos.x - thispos.x)*(pos.x - thispos.x) + (pos.y - thispos.y)*(pos.y - thispos.y) + (pos.z - thispos.z)*(pos.z - thispos.z));
		
		if(distance < aggroradius) {
			return true;
		}
		
		return false;
	}
	
	internal void DontMove ()
	{
		CharacterMotor motor = this.gameObject.GetComponent<CharacterMotor>();
	
		// Zeroes only the motor input; the cached path and the request timer are kept.
		motor.inputMoveDirection = Vector3.zero;
	}
}
