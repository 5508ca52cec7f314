/*
 * Tracks the player's HP and timed buffs: a note shield with charges, a floating spell that
 * changes CharacterMotor jump and fall settings, and healing at a fixed interval. Each frame,
 * Update expires buffs by comparing start time plus duration with Time.time, heals once per
 * healinginterval, drives the FinaleFeet particles and picks an animation from jump state, input
 * axes and RecitalCombat. Start caches components and the motor's original values, which float
 * expiry restores, so NewFloatSpell needs Start to have run. Damage lowers HP; when HP reaches
 * zero, it notifies LevelLoader and disables movement.
 */
using UnityEngine;

public class OctaveStatus : MonoBehaviour {

	
	public int HP = 100;
	public int MaxHP = 100;
	
	//notes
	public bool gotshieldnotes;
	public int notes;
	/// <summary>
	/// Set by NewNoteShield; Update ends the shield once Time.time passes their sum.
	/// </summary>
	float notestarttime;
	float noteduration;
	
	//Floating
	bool floatingspell;
	public float floatingjumpheight;
	public float floatingfallspeed;
	/// <summary>
	/// Captured only in Start, so recasting the float spell never overwrites the originals with
	/// float values.
	/// </summary>
	float oldjumpheight;
	float oldfallspeed;
	float floatingstarttime;
	public float floatingduration;
	
	//Animation
	CharacterMotor cm;
	OctaveAnimationManager oam;
	RecitalCombat rc;
	
	//Finale Feet
	ParticleEmitter floatparticles;
	
	//Healing
	public float healinginterval;
	public int healingamount;
	float timestart;
	
	//Sound
	public AudioClip hitsound;
	public AudioClip deathsound;
	
	//Octave death
	public GameObject octaveDeathSound;
	
	// Use this for initialization
	void Awake () {
		gotshieldnotes = false;
		notes = 0;
		floatingspell = false;
		// Anchors the healing timer, so the first heal comes healinginterval seconds after Awake.
		timestart = Time.time;
	}
	
	void Start()
	{
		cm = GetComponent<CharacterMotor>();
		oldjumpheight = cm.jumping.baseHeight;
		oldfallspeed = cm.movement.maxFallSpeed;
		oam = GetComponentInChildren<OctaveAnimationManager>();
		rc = GetComponentInChildren<RecitalCombat>();		
		floatparticles = transform.FindChild("FinaleFeet").GetComponent<ParticleEmitter>();
	}
	
	// Update is called once per frame
	void Update () {
		
		UpdateFinaleFeet();
		
		// Example: a duration of 5 cast at time 10 expires on the first frame after time 15,
		// discarding any unused notes.
		if (gotshieldnotes && notestarttime+noteduration < Time.time)
		{
			gotshieldnotes = false;
			notes = 0;
			notestarttime = 0;
		}
		
		if (floatingspell && floatingstarttime+floatingduration < Time.time)
		{
			floatingspell = false;
			cm.movement.maxFallSpeed = oldfallspeed;
			cm.jumping.baseHeight = oldjumpheight;
		}
		
		if (timestart+healinginterval < Time.time)
		{
			Heal();
			// The timer resets to now rather than advancing by the interval, so a slow frame
			// delays later heals and each frame heals at most once.
			timestart = Time.time;
		}
		
		CheckAnimation();
	}
	
	void UpdateFinaleFeet()
	{
		//Illumionate Feet will update feet so they glow while in air
		if (floatingspell)
		{
			// Shrinks linearly from 1 to 0 over the float; with a duration of 4 and 1 second
			// elapsed, the particle size is 0.75.
			float part = 1.0f-((Time.time-floatingstarttime)/floatingduration);
			floatparticles.emit = true;
			floatparticles.maxSize = part;
			floatparticles.minSize = part;
		}
		else
		{
			floatparticles.emit = false;
			floatparticles.maxSize = 1;
			floatparticles.minSize = 1;
		}
		
	}
	
	//Let OctaveAnimationManager know what's going on
	private void CheckAnimation()
	{
	if (cm != null && oam != null && rc != null)
		{
			
			if (cm.jumping.jumping)
			{
				
				oam.SetAnimation("OctaveJump", 0.3f);	
					
			}
			else
			{
				float h = Input.GetAxis("Horizontal");
				float v = Input.GetAxis("Vertical");
				// Any nonzero axis value counts as moving.
				if (Mathf.Abs(h) > 0 || Mathf.Abs(v) > 0)
				{
					if (rc.Currentlyreciting)
					{
					oam.SetAnimation("OctaveWalkCast", 0.3f);
					}
					else
					{
					oam.SetAnimation("OctaveWalk", 0.3f);
					}
				}
				else
				{
					if (rc.Currentlyreciting)
					{
					oam.SetAnimation("OctaveStandCast", 0.3f);
				}
				else
				{
					oam.SetAnimation("OctaveIdle", 0.3f);
				}
			}
		
			}
			
			
		}
	}
	
// Works similar to Enemy.Damage, but on death this notifies the LevelLoader
public void Damage( int damage)
{
	// Once HP is 0, further damage is ignored, so death handling runs only once.
	if (HP > 0) {
		// Example: HP 10 and damage 10 take the death branch, and HP is set to exactly 0.
		if (HP - damage <= 0)
		{	
			GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(deathsound, 1);
			HP = 0;	
			if (oam != null) {
				Instantiate(octaveDeathSound, transform.position, Quaternion.identity);
				oam.SetAnimation("OctaveDeath",0.3f);	
			}
			
			// Requires scene objects named "LevelLoader" and "Octave" with those components.
			GameObject.Find ("LevelLoader").GetComponent<LevelLoader>().OctaveDied();
			
			// Disable control scripts so no one can cheat during the blackout
			cm.enabled = false;
			GameObject.Find ("Octave").GetComponentInChildren<TurnAround>().enabled = false;
			
		}
		else
		{	
			GameObject.Find ("Main Camera").GetComponent<AudioSource>().PlayOneShot(hitsound, 1);
			HP = HP - damage;
			
			if (oam != null) {
				oam.SetAnimation("OctaveHurt",0.3f);	
			}
		}
	}
}

	public void Heal()
	{
		// The dead are not healed; with HP 95 and healingamount 10, HP is capped at MaxHP of 100.
		if (HP > 0)
		{
			HP = HP + healingamount;
			if (HP > MaxHP)
			{
				HP = MaxHP;
			}
		}
	}
	public void NewNoteShield(float duration)
	{
		notestarttime = Time.time;
		noteduration = duration;
		// Recasting refills the shield to four charges and restarts its timer.
		notes = 4;
		gotshieldnotes = true;
	}
	
	public void NewFloatSpell()
	{
		floatingstarttime = Time.time;
		floatingspell = true;
		
		cm.jumping.baseHeight = floatingjumpheight;
		cm.movement.maxFallSpeed = floatingfallspeed;
	}
	
	public bool CanDeflectWithNote()
	{
		if (gotshieldnotes && notes > 0)
		{
			return true;
		}
		return false;
	}
	
	public void ConsumeNote()
	{
		if (gotshieldnotes && notes > 0)
		{
			notes = notes - 1;
			// Using the last charge ends the shield at once, before its timer runs out.
			if (notes <= 0)
			{
				gotshieldnotes=false;
			}
		}
		else
		{
			Debug.LogError("Tried to use note shield that wasn't there");
		}
		
	}
	
	public int GetAmountOfNotes()
	{
		if (gotshieldnotes)
		{
		return notes;
		}
		else
		{
			return 0;
		}
	}
}
