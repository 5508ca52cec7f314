/*
 * Runs a boss that, once ActivateBossFight is called, alternates between a closed-mouth pause of
 * noattacktime seconds and an attack phase of attackduration seconds. During the attack,
 * LateUpdate pulls Octave, enabled enemies and splinters toward the boss. It also kills nearby
 * petrified enemies, takes damage from splinters that reach it and hurts Octave on a timer. Damage
 * counts HP down per splinter and, at zero, triggers the level win and destroys the boss.
 * starttime marks the start of the current cycle, and soundCheck limits the opening effects to
 * once per attack phase.
 */
using UnityEngine;

public class BoredGuestOfHonor : MonoBehaviour {
	public bool soundCheck;
		
	public float octaveforce;
	public float enemyforce;
	public float splinterforce;
	
	public bool activated;
	/// <summary>
	/// Time the current pause-plus-attack cycle began; set by ActivateBossFight and reset when each
	/// attack phase ends.
	/// </summary>
	private float starttime;

	public float noattacktime;
	public float attackduration;
	
	public float enemydestroydistance;
	public float splinterdestroydistance;
	public float octavedamagedistance;
	public int HP;
	public int damagepersplinter;
	public GameObject boredGuestHurtSound;
	public GameObject boredGuestDeathSound;
	
	public int octavedamage;
	public float octavedamagetick;
	private float lastoctavedamage;
	public GameObject suckSound;
	public Transform[] idlebones;
	public Transform[] mouthbones;
	private Animation animation;
	public GameObject picture;
	
	public float cooldownbetweensounds;
	private float lastshoutout;
	
	void Awake() {
		activated = false;
		lastoctavedamage = Time.time;
		
		// Starting at 0 lets the death sound play once Time.time exceeds cooldownbetweensounds.
		lastshoutout = 0;
		
		animation = (Animation)this.gameObject.GetComponent(typeof(Animation));
		 // Limits Idle to idlebones and the mouth clips to mouthbones, on separate layers, so idle
		 // motion and mouth movement can play together.
		 foreach (Transform bone in idlebones) {
            animation["Idle"].AddMixingTransform(bone);
        }
		foreach (Transform bone in mouthbones) {
            animation["Open"].AddMixingTransform(bone);
			animation["Close"].AddMixingTransform(bone);
			animation["StayOpen"].AddMixingTransform(bone);
        }
		
		animation["Idle"].layer = 2;
        animation["Open"].layer = 1;
        animation["Close"].layer = 1;
		animation["StayOpen"].layer = 1;
		
		
	}
	void Start () {
		animation.CrossFade("Idle");
	}
	
	// Update is called once per frame
	void LateUpdate () {
		// Particles are switched off every frame and switched back on below only while the attack
		// phase runs.
		GameObject.Find("BoredGuestOfHonorParticles").particleEmitter.emit = false;
		
		if(activated) {
			if(starttime + noattacktime < Time.time) {
	
				GameObject.Find("BoredGuestOfHonorParticles").particleEmitter.emit = false;
				// With noattacktime 3, attackduration 5 and starttime 10, the mouth stays closed
				// until 13 and attacks until 18. After 18 it closes and starttime is reset,
				// restarting the cycle.
				if(starttime + noattacktime + attackduration < Time.time) {
					animation.CrossFade("Close", 0.0f);
					starttime = Time.time;
					GameObject.Find("BoredGuestOfHonorParticles").particleEmitter.emit = false;
					soundCheck = false;
				} else {
					
					animation.CrossFade("StayOpen", 0.0f);
					
					PullIn();
					CheckNearbyToDamage();
					GameObject.Find("BoredGuestOfHonorParticles").particleEmitter.emit = true;
					
					// Runs on the first attack frame of each phase only; soundCheck is cleared
					// again when the phase ends.
					if(!soundCheck) {
						animation.CrossFade("Open", 0.8f);
						Instantiate(suckSound, this.transform.position, Quaternion.identity);	
						soundCheck = true;
					}
				}
			} else {
				animation.CrossFade("Close", 0.0f);
			}
		}
	}
	
	private void CheckNearbyToDamage() {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		foreach(GameObject enemy in enemies) {
			// Only enemies inside the radius that also report being petrified are sent 10000
			// damage.
			if((this.transform.position - enemy.transform.position).magnitude < enemydestroydistance && enemy.GetComponent<Enemy1>().IsEnemyPetrified())  {
				enemy.GetComponent<Enemy1>().Damage(10000);
			}
		}
		
		GameObject[] splinters = GameObject.FindGameObjectsWithTag("Splinters");
		foreach(GameObject splinter in splinters) {
			if((this.transform.position - splinter.transform.position).magnitude < splinterdestroydistance)  {
				// Each splinter in range costs the boss one Damage call before the splinter is
				// destroyed.
				Damage ();
				Destroy(splinter);
			}
		}
		
		GameObject octave = GameObject.Find("Octave");
		// Octave is damaged at most once per octavedamagetick while inside octavedamagedistance.
		if((this.transform.position - octave.transform.position).magnitude < octavedamagedistance && lastoctavedamage + octavedamagetick < Time.time)  {
			octave.GetComponent<OctaveStatus>().Damage(octavedamage);
			lastoctavedamage = Time.time;
		}
	}
	
	private void DestroyMobsAndSpawners () {
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		
		for(int i=0; i<enemies.Length; i++) {
			Destroy (enemies[i]);
		}
		
		GameObject[] spawners = GameObject.FindGameObjectsWithTag("BoredGuestOfHonorMobSpawner");
		
		for(int i=0; i<spawners.Length; i++) {
			Destroy (spawners[i]);
		}
	}
	
	public void Damage() {
		// HP is 0 once the fight is won, so another splinter swallowed in the same frame does
		// nothing.
		if(HP <= 0) {
			return;
		}
		// With HP 30 and damagepersplinter 10, the boss takes three splinters; the third finds 10
		// - 10 <= 0 and ends the fight.
		if(HP-damagepersplinter <= 0) {
			HP = 0;
			// On victory, the code plays the music, completes the level, removes all enemies and
			// mob spawners, fades the picture and plays the death sound if the cooldown allows.
			GameObject.Find("BackgroundMusicManager").GetComponent<BackgroundMusicManager>().PlaySound("victory");
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().CompletedLevel();
			DestroyMobsAndSpawners();
			this.picture.GetComponent<PictureFade>().BeginFadingInSeconds(1.0f);
			if(lastshoutout + cooldownbetweensounds < Time.time) {
				Instantiate(boredGuestDeathSound, this.transform.position, Quaternion.identity);
				lastshoutout = Time.time;
			}
			Destroy(this.gameObject);
		} else {
			HP -= damagepersplinter;
			
			// The hurt sound plays on every non-fatal hit, with no cooldown.
			Instantiate(boredGuestHurtSound, this.transform.position, Quaternion.identity);
		}
		
		
	}
	
	private void PullIn() {
		GameObject octave = GameObject.Find("Octave");
		
		
		Vector3 direction = octave.transform.position - this.transform.position;
		direction.Normalize();
		
		// direction points from the boss to the target, so negating it pulls the target toward the
		// boss. The result is scaled by Time.deltaTime and octaveforce.
		Vector3 force = -direction*Time.deltaTime*octaveforce;
		
		// Added rather than assigned; because LateUpdate runs after every Update of the frame, the
		// pull stacks on whatever input Octave already has.
		octave.GetComponent<CharacterMotor>().inputMoveDirection += force;
		

		
		GameObject[] enemies = GameObject.FindGameObjectsWithTag("Enemy");
		Debug.Log (enemies.Length);
		foreach(GameObject enemy in enemies) {
			Vector3 direction2 = enemy.transform.position - this.transform.position;
			direction2.Normalize();
			
			Vector3 force2 = -direction2*Time.deltaTime*enemyforce;
			
			CharacterMotor charactermotor = enemy.GetComponent<CharacterMotor>();
			// Enemies whose motor is disabled are not pulled; DistanceOptimizer disables the motor
			// on distant enemies.
			if(charactermotor.enabled) {
				Debug.Log("Before: " + enemy.GetComponent<CharacterMotor>().inputMoveDirection);
				charactermotor.inputMoveDirection = charactermotor.inputMoveDirection + force2;
				Debug.Log("After: " + enemy.GetComponent<CharacterMotor>().inputMoveDirection);
			}
		}
		
		GameObject[] splinters = GameObject.FindGameObjectsWithTag("Splinters");
		foreach(GameObject splinter in splinters) {
			Vector3 direction3 = splinter.transform.position - this.transform.position;
			direction3.Normalize();
			
			Vector3 force3 = -direction3*Time.deltaTime*splinterforce;
			
			// Splinters are moved by setting their position directly, not through a motor.
			splinter.transform.position += force3;
		}
	}
	
	public void ActivateBossFight () {
		// Starting the cycle now means the first attack comes noattacktime seconds after
		// activation.
		this.starttime = Time.time;
		activated = true;
	}
}
