/*
 * Moves this object back and forth along the x and z of a fixed direction, with its height
 * unchanged. It goes forward until it is more than patroldistance from where it started, then
 * comes back until it is within 3 units of that point, and repeats.
 */
using UnityEngine;

public class BalchonyMove : MonoBehaviour {

	public float flyspeed;
	bool movingforward;
	Vector3 startingpoint;
	public float patroldistance;
	public float forwardx;
	public float forwardy;
	public float forwardz;
	Vector3 forward;
	
	// Use this for initialization
	void Start () {
	movingforward = true;
	startingpoint = transform.position;
	forward = new Vector3(forwardx, forwardy, forwardz);
	}
	
	// Update is called once per frame
	void Update () {
	if(movingforward){
		// The step scales with frame time. For example, forward (1,0,0) with flyspeed 5 over a
		// 0.02 s frame moves 0.1 units in x.
		Vector3 newpos = new Vector3(transform.position.x + forward.x*Time.deltaTime*flyspeed, transform.position.y, transform.position.z+forward.z*Time.deltaTime*flyspeed);
		transform.position = newpos;
		if((transform.position - startingpoint).magnitude > patroldistance){
		movingforward = false;
		}
		}else{
		Vector3 newpos = new Vector3(transform.position.x - forward.x*Time.deltaTime*flyspeed, transform.position.y, transform.position.z - forward.z*Time.deltaTime*flyspeed);
		transform.position = newpos;
		if((transform.position - startingpoint).magnitude < 3f){
			movingforward = true;
		}	
		}
	}
}
