using UnityEngine;
using System.Collections.Generic;

	/// <summary>
	/// Enemy behaviour runs each frame in this order: status effects, then a pending attack, then
	/// starting an attack, then chasing or idling.
	/// </summary>
	public class Enemy1 : MonoBehaviour {
		
		private List<StatusEffect> statuseffects;
		private AIPathFinder pathfinder;
		private bool currentlychasing;
		private bool currentlyattacking;
		private float attackstarttime;
		
		public float movementspeed=1;
		public float aggroradius=8;
		public float attackradius=1.5f;
		public float giveupchasingradius=20;
		private float attacktime=0.5f;
		public int damage=10;
		public float attackcooldown=2;
		public int HP=100;
		public int MaxHP=100;
		public bool isRanged;
		public float attackflyspeed;
		public GameObject rangedattack;
		public GameObject sleepicon;
		public GameObject petrifyicon;
		private GameObject currenticon;
		public float ragetime;
		public List<GameObject> linkedmobs;
		public float tempaggroradius=0;
		public float tempgiveupchasingradius=0;
		private float lastaggro;
		private float lastaggroduration;
		
		private bool enraged;
		
		// Special animation stuff
		public EnemyAnimationManager animationmanager;
		
		public GameObject splinters;
		public GameObject glassBreakSource;
		
		public AudioClip attacksound1;
		public AudioClip attacksound2;
		public AudioClip attacksound3;
		public AudioClip hitclip1;
		public AudioClip deathclip1;
		
		public float attacksoundglobalcooldown;
		public float hitsoundglobalcooldown;
		public float deathsoundglobalcooldown;
		
		private void Awake() {
			statuseffects=new List<StatusEffect>();
			// Far in the past, so the first attack is not held back by the cooldown.
			attackstarttime=-999999f;
			lastaggro=1e+09f;
			lastaggroduration=0f;
			enraged=false;
		}
		// Use this for initialization
		void Start () {
			pathfinder=GetComponent<AIPathFinder>();
			animationmanager=GetComponentInChildren<EnemyAnimationManager>();
			if(animationmanager==null) {
				Debug.LogError("Missing AnimationManager");
			}
		}
		
		// Update is called once per frame
		void Update () {
			
			CheckAggroTimer();
			
			// Any status effect takes priority, so while one exists the enemy neither starts nor
			// finishes an attack and does not chase.
			if(statuseffects.Count>0) {
				List<StatusEffect> removelist=new List<StatusEffect>();
				foreach(StatusEffect status in statuseffects) {
					if(status.Name.Equals("Petrify")) {
						if(status.Starttime+status.Duration<Time.time) {
							//we are done with it
							RemoveIcon();
							removelist.Add(status);
						} else {
							//display icon
							DisplayIcon(petrifyicon);
							currentlyattacking=false;
							pathfinder.DontMove();
							animationmanager.SetAnimation("Idle",0);
						}
					}
					if(status.Name.Equals("Lullaby")) {
						if(status.Starttime+status.Duration<Time.time) {
							//we are done with it
							removelist.Add(status);
							TurnOffSleepParticles();
							break;
						} else {
							currentlyattacking=false;
							TurnOnSleepParticles();
							animationmanager.SetAnimation("Idle",0);
							pathfinder.DontMove();
						}
					}
				}
				// Removal happens after the loop because a List cannot be changed while foreach is
				// enumerating it.
				foreach(StatusEffect status in removelist) {
					statuseffects.Remove(status);
				}
			} else if(currentlyattacking) {
				animationmanager.SetAnimation("Attack",0);
				RotateTowardsOctave();
				// The hit lands attacktime seconds after the wind-up starts. If Octave cannot be
				// found, currentlyattacking stays true and the hit is retried next frame.
				if(attackstarttime+attacktime<Time.time) {
					GameObject octave=GameObject.Find("Octave");
					if(octave!=null) {
						PlayAttackClipIfAllowed();
						if(isRanged) {
							FireRangedAttack();
							currentlyattacking=false;
						} else {
							octave.GetComponent<OctaveStatus>().Damage(damage);
							currentlyattacking=false;
						}
					}
				}
			} else {
				// Not current attacking
				if(pathfinder.IsOctaveWithinAttackRadius(attackradius)
					&& attackstarttime+attackcooldown<Time.time) {
					attackstarttime=Time.time;
					currentlyattacking=true;
					pathfinder.DontMove();
				} else {
					// Chasing uses two radii: a chase starts inside aggroradius (default 8) and
					// only stops outside giveupchasingradius (default 20).
					if((currentlychasing && pathfinder.IsOctaveWithinAttackRadius(giveupchasingradius))
						||(!currentlychasing && pathfinder.IsOctaveWithinAttackRadius(aggroradius))) {
						// Rage is only started when not already enraged, so the timer is not
						// pushed forward every frame of a chase.
						if(!enraged) {
							AggroLinked();
						}
						currentlychasing=true;
						bool pathworks=pathfinder.MoveTowardsOctave(movementspeed);
						if(pathworks) {
							RotateTowardsOctave();
						} else {
							RotateTowardsWaypoint();
						}
						animationmanager.SetAnimation("WalkCast",0.5f);
					} else {
						currentlychasing=false;
						pathfinder.DontMove();
						animationmanager.SetAnimation("Idle",0);
					}
				}
			}
			
		}
		
		private void PlayAttackClipIfAllowed() {
			AudioClip attacksound;
			// The integer Range excludes its upper bound, so this picks 0, 1 or 2.
			int i=Random.Range(0,3);
			if(i==0) {
				attacksound=attacksound1;
			} else if(i==1) {
				attacksound=attacksound2;
			} else {
				attacksound=attacksound3;
			}
			bool cananyonedothis=GameObject.Find("EnemyVoiceManager").GetComponent<EnemyVoiceManager>().CanEnemyPlaySound(gameObject.name,"Attack",attacksoundglobalcooldown);
			if(cananyonedothis) {
				//Play sound
				GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(attacksound);
			}
		}
		
		private void PlayHitClipIfAllowed() {
			bool cananyonedothis=GameObject.Find("EnemyVoiceManager").GetComponent<EnemyVoiceManager>().CanEnemyPlaySound(gameObject.name,"Hit",hitsoundglobalcooldown);
			if(cananyonedothis) {
			//Play sound
				GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(hitclip1);
			}
		}
		
		private void PlayDeathClipIfAllowed() {
			bool cananyonedothis=GameObject.Find("EnemyVoiceManager").GetComponent<EnemyVoiceManager>().CanEnemyPlaySound(gameObject.name,"Death",deathsoundglobalcooldown);
				if(cananyonedothis) {
				//Play sound
				GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(deathclip1);
			}
		}
		
		/// <summary>
		/// Ends a rage period by restoring the saved radii. lastaggro is parked at 1e9 between
		/// rages so this never fires until AggroForSeconds has run.
		/// </summary>
		private void CheckAggroTimer() {
			
			if(lastaggro+lastaggroduration<Time.time) {
				aggroradius=tempaggroradius;
				giveupchasingradius=tempgiveupchasingradius;
				lastaggro=1e+09f;
				enraged=false;
			}
			
		}
		
		/// <summary>
		/// Rage spreads to every linked mob, so one pulled enemy pulls its group.
		/// </summary>
		public void AggroLinked() {
			AggroForSeconds(ragetime);
			foreach(GameObject linked in linkedmobs) {
				if(linked!=null) {
					linked.GetComponent<Enemy1>().AggroForSeconds(ragetime);
				}
			}
		}
		
		public bool IsEnemyPetrified() {
			foreach(StatusEffect status in statuseffects) {
				if(status.Name.Equals("Petrify")) {
					return true;
				}
			}
			return false;
		}
		
		/// <summary>
		/// Remembers the normal radii only when they are not already the rage value of 1000, so a
		/// second rage call while enraged keeps the saved radii. Example: aggroradius 8 becomes
		/// 1000 with 8 saved; calling again still keeps 8 saved.
		/// </summary>
		public void AggroForSeconds(float time) {
			enraged=true;
			if(aggroradius!=1000f) {
				tempaggroradius=aggroradius;
			} 
			aggroradius=1000;
			if(giveupchasingradius!=1000f) {
				tempgiveupchasingradius=giveupchasingradius;
			}
			giveupchasingradius=1000;
			lastaggro=Time.time;
			lastaggroduration=time;
		}
		
		private void RotateTowardsWaypoint() {
			if(pathfinder==null) {Debug.LogError("nill path");}
			List<GameObject> path=pathfinder.Lastfoundpath;
			if(path.Count>0) {
				Vector3 target=pathfinder.Lastfoundpath[0].transform.position;
				
				// The height difference is zeroed so the enemy only turns about the vertical axis.
				Vector3 relativePos=new Vector3((target.x-transform.position.x),0,target.z-transform.position.z);
				Quaternion rotation=Quaternion.LookRotation(relativePos,Vector3.up);
				// Slerp by deltaTime*5 turns gradually, not snapping.
				transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*5f);
			}
		}
		private void RotateTowardsOctave() {
			GameObject octave=GameObject.Find("Octave");
			if(octave!=null) {
				Vector3 relativePos=new Vector3((octave.transform.position.x-transform.position.x),0,octave.transform.position.z-transform.position.z);
				Quaternion rotation=Quaternion.LookRotation(relativePos,Vector3.up);
				transform.rotation=Quaternion.Slerp(transform.rotation,rotation,Time.deltaTime*5f);
			}
		}
		
		private void RemoveIcon() {
			Destroy(currenticon);
		}
		
		private void TurnOnSleepParticles() {
			GameObject particle=transform.FindChild("StatusParticles").gameObject;
			particle.particleEmitter.enabled=true;
			particle.renderer.enabled=true;
		}
		
		private void TurnOffSleepParticles() {
			GameObject particle=transform.FindChild("StatusParticles").gameObject;
			particle.particleEmitter.enabled=false;
			particle.renderer.enabled=false;
		}
		
		private void DisplayIcon(GameObject icon) {
			if(currenticon==null) {
				GameObject camera=GameObject.Find("Main Camera");
				if(camera!=null) {
					// The icon faces the camera horizontally and is parented so it follows the
					// enemy.
					Vector3 relativePos=new Vector3((camera.transform.position.x-transform.position.x),0,camera.transform.position.z-transform.position.z);
					currenticon=(GameObject) Instantiate(icon,gameObject.transform.FindChild("StatusPoint").position,Quaternion.LookRotation(relativePos));
					currenticon.transform.parent=transform;
				}
			} else if(currenticon.name.Equals(sleepicon.name)) {
				
				GameObject camera=GameObject.Find("Main Camera");
				if(camera!=null) {
					Vector3 relativePos=new Vector3((camera.transform.position.x-transform.position.x),0,camera.transform.position.z-transform.position.z);
					currenticon.transform.rotation=Quaternion.LookRotation(relativePos);
				}
			} else {
				Destroy(currenticon);
				GameObject camera=GameObject.Find("Main Camera");
				if(camera!=null) {
					Vector3 relativePos=new Vector3((camera.transform.position.x-transform.position.x),0,camera.transform.position.z-transform.position.z);
					currenticon=(GameObject) Instantiate(icon,gameObject.transform.FindChild("StatusPoint").position,Quaternion.LookRotation(relativePos));
					currenticon.transform.parent=transform;
				}
			}
		}
		
		/*For ranged monsters it fires a spell. */
		private void FireRangedAttack() {
			GameObject attackobject=gameObject.transform.FindChild("RangedStart").gameObject;
			GameObject octave=GameObject.Find("Octave");
			Vector3 octaveposition=octave.transform.position;
			Vector3 directions=octaveposition-attackobject.transform.position;
			directions.Normalize();
			// Rotates +Z onto the aim direction, so the projectile's forward points at Octave.
			Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
			GameObject attack=(GameObject) Instantiate(rangedattack,attackobject.transform.position,rotation);
			// The force is applied once at spawn, so launch speed depends on attackflyspeed and
			// the rigidbody's mass.
			attack.rigidbody.AddForce(attack.transform.forward*attackflyspeed);
		}
		
		/*Damages this enemy*/
		public void Damage(int damage) {
			bool isPetrified=false;
			bool isDebuffedWithLullaby=false;
			StatusEffect lullaby=null;
			foreach(StatusEffect status in statuseffects) {
				if(status.Name.Equals("Petrify")) {
					isPetrified=true;
				}
				if(status.Name.Equals("Lullaby")) {
					isDebuffedWithLullaby=true;
					lullaby=status;
				}
			}
			// A petrified enemy shatters on any positive damage, whatever its HP. Zero damage
			// falls through to the checks below.
			if(isPetrified && damage>0) {
				GameObject splinterobject=(GameObject) Instantiate(splinters,transform.position,transform.rotation);
				Instantiate(glassBreakSource,transform.position,Quaternion.identity);
				Destroy(gameObject);
			} else if(HP-damage<=0) {
				PlayDeathClipIfAllowed();
				Destroy(gameObject);
			} else {
				PlayHitClipIfAllowed();
				HP=HP-damage;
				// Only positive damage wakes a sleeping enemy. A zero hit still plays the hit
				// sound.
				if(isDebuffedWithLullaby && damage>0) {
					statuseffects.Remove(lullaby);
					TurnOffSleepParticles();
				}
			}
		}
		
		/* Adds a status effect, unless it already exists. */
		public void AddStatusEffect(string name, float duration) {
			// A duplicate name is ignored, so reapplying an effect does not restart or extend it.
			// The original start time is kept.
			if(!CheckForStatusEffect(name)) {
				StatusEffect se=new StatusEffect(name,duration,Time.time);
				statuseffects.Add(se);
			}
		}
		
		/* Checks if the enemy is under the influence of a status effect */
		public bool CheckForStatusEffect(string name) {
			foreach(StatusEffect effect in statuseffects) {
				if(effect.StatusName.Equals(name)) {return true;}
			}
			return false;
		}
	}
	
	/// <summary>
	/// StatusName and Name return the same field.
	/// </summary>
	public class StatusEffect {
		private string name;
		private float duration;
		private float starttime;
		
		public StatusEffect(string name, float duration, float starttime) {
			this.name=name;
			this.duration=duration;
			this.starttime=starttime;
		}
		public string StatusName {
			get {
				return name;
			}
		}
		public string Name {
			get {return name;}
		}
		public float Duration {
			get {return duration;}
		}
		public float Starttime {
			get {return starttime;}
		}
	}
	
	[RequireComponent( typeof(Animation))]
	public class EnemyAnimationManager : MonoBehaviour {
		
		private Animation animationman;
		public AnimationClip currentanimation;
		private float animationstart;
		
		// Use this for initialization
		void Start () {
			animationman=GetComponent<Animation>();
			animationstart=Time.time;
			currentanimation=animationman.GetClip("Idle");
			animationman.Play(currentanimation.name);
		}
		
		public void SetAnimation(string name,float duration) {
			// While Attack is playing, only a different clip crossfades, so calling "Attack" every
			// frame does not restart the swing. Any other clip crossfades on every call.
			if(!animationman.isPlaying) {
				currentanimation=animationman.GetClip(name);
				animationman.CrossFade(name);
			} else {
				if(currentanimation.name.Equals("Attack")) {
					if(name!=currentanimation.name) {
						currentanimation=animationman.GetClip(name);
						animationman.CrossFade(name);
					}
				} else {
					currentanimation=animationman.GetClip(name);
					animationman.CrossFade(name);
				}
			}
		}
	}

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

public class EnemyVoiceManager : MonoBehaviour {

	/*Manages so multiple enemies don't talk on top of each other.*/
	
	private Dictionary<string,float> lastoccurencelist;
	
	
	private void Awake() {
		lastoccurencelist=new Dictionary<string,float>();
		// Starting at -999 lets the first request for each key through.
		lastoccurencelist.Add("FatAttack", -999f);
		lastoccurencelist.Add("TrampieAttack", -999f);
		lastoccurencelist.Add("RangedAttack", -999f);
		lastoccurencelist.Add("FatHit",	-999f);
		lastoccurencelist.Add("TrampieHit", -999f);
		lastoccurencelist.Add("RangedHit", -999f);
		lastoccurencelist.Add("FatDeath", -999f);
		lastoccurencelist.Add("TrampieDeath", -999f);
		lastoccurencelist.Add("RangedDeath", -999f);
	}
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The cooldown is shared by every enemy of the same type and sound, keyed like "FatAttack".
	/// The stored time is the last allowed play. Example: last play at 10 with cooldown 3 allows
	/// the next play after 13.
	/// </summary>
	public bool CanEnemyPlaySound(string enemyname,string sound,float nextcooldown) {
		string enemytype=string.Empty;
		switch(enemyname) {
			case "EnemyFat": 
				enemytype="Fat"; 
				break;
			case "EnemyFat(Clone)": 
				enemytype="Fat"; 
				break;
			case "EnemyTrampie": 
				enemytype="Trampie"; 
				break;
			case "EnemyTrampie(Clone)": 
				enemytype="Trampie"; 
				break;
			case "RangedEnemy": 
				enemytype="Ranged"; 
				break;
			case "RangedEnemy(Clone)": 
				enemytype="Ranged"; 
				break;
			default: 
				Debug.LogWarning("Didn't recognize enemyname in EnemyVoiceManager"); 
				break;
				}
		string longkey=string.Empty;
		longkey=enemytype+sound;
		float lastoccurence=0;
		lastoccurencelist.TryGetValue(longkey, out lastoccurence);
		if(lastoccurence+nextcooldown<Time.time) {
			lastoccurencelist.Remove(longkey);
			lastoccurencelist.Add(longkey, Time.time);
			return true;
		}
		return false;
	}
}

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
		// Mixing transforms limit Ticktock to the pendulum and Sneeze to the nose, so the two
		// layers can play together.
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
		// The small hand wins whenever both are ready. The big hand is only thrown while the small
		// hand is cooling down.
		if(attackrange>directions.magnitude) {
			if(lastsmallhand+smallhandcooldown<Time.time) {
				ThrowSmallHand();
				animation.CrossFade("Sneeze", 0);
			} else if (lastbighand+bighandcooldown<Time.time) {
				ThrowBigHand();
				animation.CrossFade("Sneeze", 0);
			}
		} else {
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
		Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
		GameObject attack=(GameObject) Instantiate(smallhand,attackobject.transform.position,rotation);
		attack.rigidbody.AddForce(attack.transform.forward*smallhandflyspeed);
		lastsmallhand=Time.time;
	}
	private void ThrowBigHand() {
		GameObject octave=GameObject.Find("Octave");
		
		// Casts 20 units straight down from Octave to find the floor under the player, skipping
		// enemies, attacks and Octave itself. If nothing qualifies, the aim stays at the world
		// origin.
		Vector3 fwdwrld=Vector3.down*20f;
		Vector3 hitpoint=Vector3.zero;
		RaycastHit[] hits=Physics.RaycastAll(octave.transform.position,fwdwrld,fwdwrld.magnitude);
		// RaycastAll results are not sorted by distance, so this takes the first qualifying hit in
		// array order.
		for(int i=0;i<hits.Length;i++) {
			Debug.Log("Hit something");
			if(!hits[i].transform.tag.Equals("Enemy") && !hits[i].transform.tag.Equals("Attack") 
				&& !hits[i].transform.tag.Equals("Octave") ) {
				Debug.Log("Collided with "+hits[i].transform.name+" at the distance "+hits[i].distance);
				Debug.Log(hits[i].transform.position);
				GameObject circle=(GameObject) Instantiate(bighandwarningcircle,hits[i].point,Quaternion.identity);
				hitpoint=hits[i].point;
				break;
			}
		}
		
		GameObject attackobject=gameObject.transform.FindChild("RangedStart").gameObject;
		Vector3 directions=hitpoint-attackobject.transform.position;
		directions.Normalize();
		Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
		GameObject attack=(GameObject) Instantiate(bighand,attackobject.transform.position,rotation);
		attack.rigidbody.AddForce(attack.transform.forward*bighandflyspeed);
		lastbighand=Time.time;
	}
	
	//Damage to clock.
	public void Damage(int damage) {
		
		// On the lethal hit, all Enemy-tagged objects and all spawners are removed so no
		// reinforcements arrive after victory.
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

public class GiantClockMobSpawner : MonoBehaviour {

	public GameObject enemy;
	private float lastspawn;
	public float spawnrate;
	public int enemiesfromthisspawner;
	private GameObject enemy1;
	private GameObject enemy2;
	private GameObject enemy3;
	private GameObject enemy4;
	private GameObject enemy5;
	
	void Start () {
		// Backdating by 0.2 seconds makes the first spawn arrive that much earlier than a full
		// spawnrate.
		lastspawn=Time.time-0.2f;
	}
	
	// Update is called once per frame
	void Update () {
		// One spawn attempt per spawnrate seconds, even when every slot is full.
		if(lastspawn+spawnrate<Time.time) {
			SpawnMob();
			lastspawn=Time.time;
		}
	}
	
	private void SpawnMob() {
		// Up to five slots. Counts above 5 behave as 5. Each call fills only the first empty slot.
		if(enemiesfromthisspawner>0) {
			// A destroyed enemy compares equal to null in Unity, which frees its slot for a
			// respawn.
			if(enemy1==null) {
				enemy1=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
				// The large aggro radius makes reinforcements chase from anywhere nearby.
				enemy1.GetComponent<Enemy1>().aggroradius=200f;
			} else {
				if(enemiesfromthisspawner>1) {
					if(enemy2==null) {
						enemy2=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
						enemy2.GetComponent<Enemy1>().aggroradius=200f;
					} else {
						if(enemiesfromthisspawner>2) {
							if(enemy3==null) {
								enemy3=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
								enemy3.GetComponent<Enemy1>().aggroradius=200f;
							} else {
								if(enemiesfromthisspawner>3) {
									if(enemy4==null) {
										enemy4=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
										enemy4.GetComponent<Enemy1>().aggroradius=200f;
									} else {
										if(enemiesfromthisspawner>4) {
											if(enemy5==null) {
												enemy5=(GameObject) Instantiate(enemy,transform.position,Quaternion.identity);
												enemy5.GetComponent<Enemy1>().aggroradius=200f;
											}
										}
									}
								}
							}
						}
					}
				}
			}
		}
	}
	
	void OnDrawGizmos() {
		Gizmos.DrawIcon(transform.position,"exclamationmark2.png");
	}
}
