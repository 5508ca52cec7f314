using UnityEngine;

public class EnemyRangedSpell : MonoBehaviour {
	
	/*Behaviours
	it flies straight. 
	If it bumps into Octave it removes itself and does the damage, unless Octave deflects it back.
	If it bumps into an Enemy it removes itself and does damage.
	If it flies too far from where it started it removes itself.
	*/
	public float distance=30;
	public int damage;

	
	
	//variables only for this spell
	private Vector3 distancebegin;
	
	//particleeffects that follow on deaths
	public GameObject hitexplosion;
	public GameObject explosionSound;
	public float returnspeed; 
	private bool ignoreoctave;
	
	private void Awake() {
		
		distancebegin=transform.position;
		// The big hand is thrown at the ground, never at Octave directly, so it never hits or is
		// deflected by Octave.
		if(gameObject.name.Equals("GiantClockBigHand(Clone)")) {
			Debug.LogWarning("Ignore was true!");
			ignoreoctave=true;
		} else {
			ignoreoctave=false;
		}
	}
	// Use this for initialization
	void Start () {
	    
	}
	
	
	// Update is called once per frame
	void Update () {
		//test distance traveled
		Vector3 distances=new Vector3(transform.position.x-distancebegin.x,transform.position.y-distancebegin.y,transform.position.z-distancebegin.z);
		float fdistance=distances.magnitude;
		// Range is measured from the launch point, which is not reset by a deflection.
		if(fdistance>distance) {
			Instantiate(hitexplosion,transform.position,Quaternion.identity);
			Instantiate(explosionSound,transform.position,Quaternion.identity);
			Destroy(gameObject);
		}
		
	}
	
	void OnTriggerEnter(Collider other) {
		Debug.Log("Triggered with "+other.name);
		if(other.name.Equals("Octave") && !ignoreoctave) {
			//damage the player.
			OctaveStatus octavestatus=other.GetComponent<OctaveStatus>();
			// On a deflection, a note is spent and the spell is sent back toward where it was
			// fired. It then ignores Octave so it cannot hit the player again.
			if(octavestatus.CanDeflectWithNote()) {
				octavestatus.ConsumeNote();
				rigidbody.velocity=Vector3.zero;
				Debug.Log("B");
				Vector3 directions=distancebegin-transform.position;
				directions.Normalize();
				Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
				transform.rotation=rotation;
				rigidbody.AddForce(transform.forward*returnspeed);
				ignoreoctave=true;
			} else {
				Instantiate(hitexplosion,transform.position,Quaternion.identity);
				Instantiate(explosionSound,transform.position,Quaternion.identity);
				other.GetComponent<OctaveStatus>().Damage(damage);
				Destroy(gameObject);
			}
		} else if(other.name.Equals("Lullaby(Clone)") ||other.name.Equals("GiantClockWarningCircle(Clone)")
			||other.name.Equals("Checkpoint") ||other.name.Equals("GiantClockBigHand(Clone)") 
			   || other.tag.Equals("SoundTrigger")) {
			//ignore these
		} else if(gameObject.name.Equals("GiantClockBigHand(Clone)") && (other.name.Equals("SimpleSpell(Clone)")
			||other.name.Equals("Petrify(Clone)")||other.name.Equals("GiantClockSmallHand(Clone)")
			||other.name.Equals("Octave") || other.tag.Equals("Enemy"))) {
			//ignore this one
		} else {
			Instantiate(hitexplosion,transform.position,Quaternion.identity);
			Instantiate(explosionSound,transform.position,Quaternion.identity);
			if(other.tag.Equals("Enemy")) {
				other.GetComponent<Enemy1>().Damage(damage);
			}
			if(other.name.Equals("GiantClock")) {
				other.GetComponent<GiantClock>().Damage(damage);
			}
			Destroy(gameObject);
		}
	    
	}
}
