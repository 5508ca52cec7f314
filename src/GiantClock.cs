/*
 * Drives a boss that attacks while the object named Octave is within attackrange of its
 * RangedStart child. It throws a small hand aimed straight at Octave and a big hand aimed at the
 * ground below Octave, each on its own cooldown. Damage lowers HP until a hit would bring it to
 * zero or below. That hit plays victory music, spawns the death effect, clears enemies and
 * spawners, starts the picture fade and reports level completion to LevelLoader before destroying
 * the boss. Awake layers the animations so the pendulum and nose clips play on separate bones.
 */
using UnityEngine;

public class GiantClock : MonoBehaviour {
	
	public float attackrange;
	
	
	public float smallhandcooldown;
	public float bighandcooldown;
	private float lastsmallhand;
	private float lastbighand;
	
	
	
	public float smallhandflyspeed;
	public float bighandflyspeed;
	
	public GameObject smallhand;
	public GameObject bighand;
	public GameObject bighandwarningcircle;
	
	public GameObject clockBossDeath;
	//battle stuff
	public int HP;
	public int MaxHP;
	
	public Transform nosebone;
	public Transform pendulumbone;
	private Animation animation;
	
	public AudioClip clockhurt;
	
	public GameObject picture;
	
	private void Awake() {
		animation=gameObject.GetComponentInChildren<Animation>();
		// Each mixing transform limits its clip to that bone's hierarchy, and the separate layers
		// let Ticktock keep running while Sneeze plays.
		animation["Ticktock"].AddMixingTransform(pendulumbone);
		animation["Sneeze"].AddMixingTransform(nosebone);
		animation["Ticktock"].layer=2;
		animation["Sneeze"].layer=1;
	}
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		GameObject attackobject=gameObject.transform.FindChild("RangedStart").gameObject;
		GameObject octave=GameObject.Find("Octave");
		Vector3 directions=octave.transform.position-attackobject.transform.position;
		// The small hand has priority, so the big hand is thrown only on a frame when the small
		// hand is still cooling down.
		if(attackrange>directions.magnitude) {
			if(lastsmallhand+smallhandcooldown<Time.time) {
				ThrowSmallHand();
				animation.CrossFade("Sneeze", 0);
			} else if (lastbighand+bighandcooldown<Time.time) {
				ThrowBigHand();
				animation.CrossFade("Sneeze", 0);
			}
		} else {
			// Out of range, both timers keep being reset to now, so after Octave enters range each
			// hand waits a full cooldown before its first throw.
			lastsmallhand=Time.time;
			lastbighand=Time.time;
		}
		animation.CrossFade("Ticktock",0.3f);
	}
	
	private void DestroyMobsAndSpawners() {
		GameObject[] mobs=GameObject.FindGameObjectsWithTag("Enemy");
		for(int i=0;i<mobs.Length;i++) {
			Destroy(mobs[i]);
		}
		GameObject[] spawners=GameObject.FindGameObjectsWithTag("GiantClockMobSpawner");
		for(int i=0;i<spawners.Length;i++) {
			Destroy(spawners[i]);
		}
	}
	
	private void ThrowSmallHand() {
		GameObject attackobject=gameObject.transform.FindChild("RangedStart").gameObject;
		GameObject octave=GameObject.Find("Octave");
		Vector3 directions=octave.transform.position-attackobject.transform.position;
		directions.Normalize();
		// Rotates local forward (0,0,1) onto the aim direction, so AddForce along
		// transform.forward sends the hand toward Octave.
		Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
		GameObject attack=(GameObject) Instantiate(smallhand,attackobject.transform.position,rotation);
		attack.rigidbody.AddForce(attack.transform.forward*smallhandflyspeed);
		lastsmallhand=Time.time;
	}
	private void ThrowBigHand() {
		GameObject octave=GameObject.Find("Octave");
		
		Vector3 fwdwrld=Vector3.down*20f;
		Vector3 hitpoint=Vector3.zero;
		// Casts 20 units straight down from Octave and takes the first hit in the returned array
		// that isn't tagged Enemy, Attack or Octave as the landing point. It marks that point with
		// the warning circle.
		RaycastHit[] hits=Physics.RaycastAll(octave.transform.position,fwdwrld,fwdwrld.magnitude);
		for(int i=0;i<hits.Length;i++) {
			Debug.Log("Hit something");
			if(!hits[i].transform.tag.Equals("Enemy") && !hits[i].transform.tag.Equals("Attack") 
				&& !hits[i].transform.tag.Equals("Octave") ) {
				Debug.Log("Collided with "+hits[i].transform.name+" at the distance "+hits[i].distance);
				Debug.Log(hits[i].transform.position);
				Instantiate(bighandwarningcircle,hits[i].point,Quaternion.identity);
				hitpoint=hits[i].point;
				break;
			}
		}
		
		GameObject attackobject=gameObject.transform.FindChild("RangedStart").gameObject;
		// If nothing qualifying was hit, hitpoint stays at the world origin and the hand is aimed
		// there.
		Vector3 directions=hitpoint-attackobject.transform.position;
		directions.Normalize();
		Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
		GameObject attack=(GameObject) Instantiate(bighand,attackobject.transform.position,rotation);
		attack.rigidbody.AddForce(attack.transform.forward*bighandflyspeed);
		lastbighand=Time.time;
	}
	
	//Damage to clock.
	public void Damage(int damage) {
		
		// The killing hit is not subtracted from HP. Example: HP 5 and damage 5 takes the victory
		// branch.
		if(HP-damage<=0) {
			GameObject.Find("BackgroundMusicManager").GetComponent<BackgroundMusicManager>().PlaySound("victory");
			Instantiate(clockBossDeath,transform.position,Quaternion.identity);
			DestroyMobsAndSpawners();
			picture.GetComponent<PictureFade>().BeginFadingInSeconds(1f);
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().CompletedLevel();
			Destroy(gameObject);
			//win/victory 
		} else {
			HP=HP-damage;
			GetComponent<AudioSource>().PlayOneShot(clockhurt);
		}
	}
}
