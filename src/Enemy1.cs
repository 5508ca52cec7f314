/*
 * Runs one enemy's behaviour each frame. Active status effects such as Petrify and Lullaby hold it
 * still; otherwise it finishes a timed attack, starts one when the object named "Octave" is in
 * range and off cooldown, chases it, or idles. Range checks and movement go through the
 * AIPathFinder on the same object, animations through an EnemyAnimationManager in its children,
 * and sounds through a scene-wide EnemyVoiceManager that decides per category whether a clip may
 * play. Rage raises both radii to 1000 for this enemy and its linked mobs, and CheckAggroTimer
 * restores the saved radii once the rage time has passed.
 */
using UnityEngine;
using System.Collections.Generic;

	public class Enemy1 : MonoBehaviour {
		
		private List<StatusEffect> statuseffects;
		private AIPathFinder pathfinder;
		private bool currentlychasing;
		private bool currentlyattacking;
		/// <summary>
		/// Time.time when the current attack began; Awake sets it far in the past so the very first
		/// cooldown check passes.
		/// </summary>
		private float attackstarttime;
		
		public float movementspeed=1;
		public float aggroradius=8;
		public float attackradius=1.5f;
		public float giveupchasingradius=20;
		/// <summary>
		/// Wind-up delay between starting an attack and dealing its damage or firing its
		/// projectile.
		/// </summary>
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
		/// <summary>
		/// Radii saved by AggroForSeconds and written back by CheckAggroTimer when rage ends.
		/// </summary>
		public float tempaggroradius=0;
		public float tempgiveupchasingradius=0;
		/// <summary>
		/// Start time of the current rage; 1e9 means no rage is pending, since Time.time stays far
		/// below it and CheckAggroTimer stays idle.
		/// </summary>
		private float lastaggro;
		private float lastaggroduration;
		
		/// <summary>
		/// True from AggroForSeconds until the timer expires, which keeps Update from calling
		/// AggroLinked again every chase frame and restarting the rage.
		/// </summary>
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
			
			// Runs first so a rage that expired is already undone before range checks use the
			// radii.
			CheckAggroTimer();
			
			// Any entry in the list, whatever its name, skips the attack and chase branches for
			// this frame.
			if(statuseffects.Count>0) {
				// Expired effects are collected here and removed after the loop, because removing
				// from a List inside its foreach throws InvalidOperationException.
				List<StatusEffect> removelist=new List<StatusEffect>();
				foreach(StatusEffect status in statuseffects) {
					if(status.Name.Equals("Petrify")) {
						// An effect started at 10 with duration 3 is treated as over on the first
						// frame after Time.time passes 13.
						if(status.Starttime+status.Duration<Time.time) {
							//we are done with it
							RemoveIcon();
							removelist.Add(status);
						} else {
							//display icon
							DisplayIcon(petrifyicon);
							// Clearing the flag cancels any wind-up in progress, so a frozen enemy
							// never lands the pending hit.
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
							// The loop stops once Lullaby expires, so any effects after it in the
							// list are handled next frame.
							break;
						} else {
							currentlyattacking=false;
							TurnOnSleepParticles();
							animationmanager.SetAnimation("Idle",0);
							pathfinder.DontMove();
						}
					}
				}
				foreach(StatusEffect status in removelist) {
					statuseffects.Remove(status);
				}
			} else if(currentlyattacking) {
				animationmanager.SetAnimation("Attack",0);
				RotateTowardsOctave();
				// With attacktime 0.5 and a start at 10, the hit happens on the first frame after
				// 10.5; if Octave is not found the flag stays set and the check repeats.
				if(attackstarttime+attacktime<Time.time) {
					GameObject octave=GameObject.Find("Octave");
					if(octave!=null) {
						PlayAttackClipIfAllowed();
						if(isRanged) {
							FireRangedAttack();
							currentlyattacking=false;
						} else {
							// Melee damage lands without rechecking distance; only being in range
							// when the attack started matters.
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
					// An enemy already chasing keeps going within the wider give-up radius (20 by
					// default), while a new chase needs the smaller aggro radius (8).
					if((currentlychasing && pathfinder.IsOctaveWithinAttackRadius(giveupchasingradius))
						||(!currentlychasing && pathfinder.IsOctaveWithinAttackRadius(aggroradius))) {
						if(!enraged) {
							AggroLinked();
						}
						currentlychasing=true;
						// When MoveTowardsOctave reports false, the enemy faces the next waypoint
						// of the last found path instead.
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
			// The integer overload excludes the maximum, giving 0, 1 or 2 and so one of three
			// clips.
			int i=Random.Range(0,3);
			if(i==0) {
				attacksound=attacksound1;
			} else if(i==1) {
				attacksound=attacksound2;
			} else {
				attacksound=attacksound3;
			}
			// The voice manager is asked by object name and category, with this enemy's cooldown,
			// whether the attack sound may play now.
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
		
		private void CheckAggroTimer() {
			
			// Fires once per rage: lastaggro is reset to 1e9 right after, so the radii are not
			// overwritten again until the next AggroForSeconds.
			if(lastaggro+lastaggroduration<Time.time) {
				aggroradius=tempaggroradius;
				giveupchasingradius=tempgiveupchasingradius;
				lastaggro=1e+09f;
				enraged=false;
			}
			
		}
		
		/// <summary>
		/// Gives this enemy and each non-null linked mob the same rage duration; linked objects are
		/// expected to carry an Enemy1 component.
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
		
		public void AggroForSeconds(float time) {
			enraged=true;
			// The saved radius is only overwritten when the current one is not already 1000, so a
			// second call during rage keeps the original, e.g. 8 stays in tempaggroradius.
			if(aggroradius!=1000f) {
				tempaggroradius=aggroradius;
			} 
			aggroradius=1000;
			if(giveupchasingradius!=1000f) {
				tempgiveupchasingradius=giveupchasingradius;
			}
			giveupchasingradius=1000;
			// Every call restarts the timer, extending a rage that is still running.
			lastaggro=Time.time;
			lastaggroduration=time;
		}
		
		private void RotateTowardsWaypoint() {
			if(pathfinder==null) {Debug.LogError("nill path");}
			List<GameObject> path=pathfinder.Lastfoundpath;
			// Turns toward the first node of the last found path; an empty path leaves the
			// rotation unchanged.
			if(path.Count>0) {
				Vector3 target=pathfinder.Lastfoundpath[0].transform.position;
				
				// The height difference is dropped so the enemy only turns about the vertical
				// axis.
				Vector3 relativePos=new Vector3((target.x-transform.position.x),0,target.z-transform.position.z);
				Quaternion rotation=Quaternion.LookRotation(relativePos,Vector3.up);
				// Each frame closes a fraction of the remaining angle; at 60 fps, 5 times
				// deltaTime is about 8 percent.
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
			// Expects a child named StatusParticles with a legacy particle emitter and a renderer.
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
			// With no icon shown, a new one is spawned at the StatusPoint child, turned toward the
			// camera on the horizontal plane and parented so it follows the enemy.
			if(currenticon==null) {
				GameObject camera=GameObject.Find("Main Camera");
				if(camera!=null) {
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
				// Any other existing icon is destroyed and replaced by the requested one.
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
			// The projectile starts at the RangedStart child, is rotated so its local forward
			// points at Octave, and is pushed along that forward with force attackflyspeed, so the
			// prefab needs a Rigidbody.
			GameObject attackobject=gameObject.transform.FindChild("RangedStart").gameObject;
			GameObject octave=GameObject.Find("Octave");
			Vector3 octaveposition=octave.transform.position;
			Vector3 directions=octaveposition-attackobject.transform.position;
			directions.Normalize();
			Quaternion rotation=Quaternion.FromToRotation(new Vector3(0,0,1),directions);
			GameObject attack=(GameObject) Instantiate(rangedattack,attackobject.transform.position,rotation);
			attack.rigidbody.AddForce(attack.transform.forward*attackflyspeed);
		}
		
		/*Damages this enemy*/
		public void Damage(int damage) {
			// Petrified enemies with positive damage shatter at once, whatever their HP; otherwise
			// HP 100 and damage 100 kill, while damage 30 leaves 70.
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
			// Splinter and glass-break objects are spawned before the enemy is destroyed.
			if(isPetrified && damage>0) {
				Instantiate(splinters,transform.position,transform.rotation);
				Instantiate(glassBreakSource,transform.position,Quaternion.identity);
				Destroy(gameObject);
			} else if(HP-damage<=0) {
				PlayDeathClipIfAllowed();
				Destroy(gameObject);
			} else {
				PlayHitClipIfAllowed();
				// HP is not clamped here, so zero or negative damage leaves it equal or raises it,
				// even past MaxHP.
				HP=HP-damage;
				// Positive damage wakes a sleeping enemy by removing Lullaby and its particles.
				if(isDebuffedWithLullaby && damage>0) {
					statuseffects.Remove(lullaby);
					TurnOffSleepParticles();
				}
			}
		}
		
		/* Adds a status effect, unless it already exists. */
		public void AddStatusEffect(string name, float duration) {
			// A name already present is ignored, so reapplying an effect keeps the first start
			// time and duration instead of refreshing them.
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
	/// Holds a status effect's name, duration and start time, fixed at construction; Enemy1 works
	/// out expiry from them.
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
