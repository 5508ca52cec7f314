/*
 * Lives for durationup seconds, and any collider tagged Enemy that enters its trigger, other than
 * one named Octave, gets a Lullaby status effect for sleepduration on its Enemy1 component.
 */
using UnityEngine;

public class LullabySpell : MonoBehaviour {

	public float durationup;
	public float sleepduration;
	private float begintime;

	// Use this for initialization
	void Start () {
		begintime = Time.time;
	}
	
	// Update is called once per frame
	void Update () {
		if (begintime + durationup < Time.time) {
			Destroy(gameObject);
		}
	}

	void OnTriggerEnter (Collider other){
		CheckOther (other);
	}

	void OnTriggerStay (Collider other){

	}

	void CheckOther (Collider other){
		Debug.Log ("Lullaby collided with " + other.name);
		if (other.name.Equals ("Octave")) {

		}
		else{
			if (other.tag.Equals("Enemy"))
			{
				other.GetComponent<Enemy1>().AddStatusEffect("Lullaby", sleepduration);
			}
			
		}
	}
}
