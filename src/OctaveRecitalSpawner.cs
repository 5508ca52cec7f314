/*
 * Turns spell names into in-world effects: Update maps the T and Y keys to SpawnSpell("Lullaby")
 * and SpawnSpell("Absorb"), and SpawnSpell is public, so other scripts can request any of its
 * named spells. Each matching branch spawns or triggers its effect, then plays a clip through the
 * AudioSource on the object named "Main Camera". Simple Spell and Petrify go through
 * FindSpellTarget and SpawnLinearSpell, which launch a physics projectile from the "RecitalStart"
 * object toward a point in front of the camera. Light keeps a gotlight flag that LightDestroyed
 * clears, and Shield hands off to OctaveStatus on the same object.
 */
using UnityEngine;

public class OctaveRecitalSpawner : MonoBehaviour {

	//Game objects that will be instantiated (through the editor)
	public GameObject simplespell;
	public GameObject lullaby;
	public GameObject lullabyexplosion;
	public GameObject petrifyspell;
	public int simplespelltarget  = 25;
	public int simplespellflyspeed = 1000;
	
	public int petrifyspelltargetrange = 25;
	public int petrifyspellflyspeed = 500;
	
	//application-specific
	public GameObject mylight;
	/// <summary>
	/// Set true whenever a light is spawned and cleared only by LightDestroyed; while true, the
	/// next Light spell first destroys the existing light.
	/// </summary>
	bool gotlight = false;
	
	//notes
	public float noteshieldduration;
	
	//vacuum
	public float absorbrange;
	public GameObject absorbseeker;
	
	//debug
	Vector3 debug1, debug2;
	
	//sounds
	public AudioClip simplespellsound;
	public AudioClip lullabysound;
	public AudioClip petrifysound;
	public AudioClip lightsound;
	public AudioClip shieldsound;	
	public AudioClip absorbsound;
	
	// Use this for initialization
	void Start () {
		gotlight = false;
	}
	
	// Update is called once per frame
	void Update () {
		
		if (Input.GetKeyDown(KeyCode.E))
		{
		}
		
		if (Input.GetKeyDown(KeyCode.T))
		{
			SpawnSpell("Lullaby");
		
		}
		
		if (Input.GetKeyDown(KeyCode.Y))
		{
			SpawnSpell("Absorb");
		
		}
		
		// Shows the last linear spell's path in the Scene view; both ends are zero vectors until
		// SpawnLinearSpell first sets them.
		Debug.DrawLine(debug1, debug2, Color.red);
	
	}
	

	/// <summary>
	/// Names are matched with exact, case-sensitive Equals, so an unknown name does nothing and a
	/// null name throws.
	/// </summary>
	public void SpawnSpell(string name)
	{
		if (name.Equals("Simple Spell"))
		{
			// With simplespelltarget 25, the projectile aims at the point 25 units along the
			// camera's forward direction.
			Vector3 pointtofly = FindSpellTarget(simplespelltarget);
			SpawnLinearSpell(name, pointtofly, simplespellflyspeed);
			
			GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(simplespellsound, 0.5f);
			
		}
		
		if (name.Equals("Lullaby"))
		{
		SpawnLullaby();
		GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(lullabysound, 1);	
		}
		
		if (name.Equals("Petrify"))
		{	
			Vector3 pointtofly = FindSpellTarget(petrifyspelltargetrange);
			SpawnLinearSpell(name, pointtofly, petrifyspellflyspeed);
			
			GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(petrifysound,1);
			
		}
		
		if (name.Equals("Light"))
		{
			SpawnLight();
			GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(lightsound, 1);
			
		}
		
		if (name.Equals("Shield"))
		{
		// Shield needs an OctaveStatus component on this same GameObject.
		OctaveStatus stat = GetComponent<OctaveStatus>();
		stat.NewNoteShield(noteshieldduration);
		GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(shieldsound, 1);
		}
		
		if (name.Equals("Absorb"))
		{
			//step 1: find nearest enemy
			SpawnAbsorb();
			// The clip plays even when SpawnAbsorb finds no enemy or none within absorbrange.
			GameObject.Find("Main Camera").GetComponent<AudioSource>().PlayOneShot(absorbsound, 1);
		}
		
	}
	private void SpawnAbsorb()
	{
		// Starts above any expected distance so the first enemy checked always becomes the
		// closest.
		float bestdist = 9999999.0f;
		GameObject closest;
		// Only the single nearest "Enemy"-tagged object, measured from this object and not from
		// the camera, can be absorbed; it is replaced by absorbseeker only if strictly nearer than
		// absorbrange.
		GameObject[] enemies= GameObject.FindGameObjectsWithTag("Enemy");
		if (enemies.Length == 0)
		{
			return;
		}
		closest = enemies[0];
		foreach (GameObject go in enemies)
		{
			float dist = (go.transform.position-this.transform.position).magnitude;
			// The strict comparison keeps the earlier enemy when two are equally near.
			if (dist < bestdist)
			{
				bestdist = dist;
				closest = go;
			}
		}
		
		//Check if enemy is close enough
		if (bestdist < absorbrange)
		{
			//Step 2: instantiate vacuum with this enemy.
			Instantiate(absorbseeker, closest.transform.position, Quaternion.identity);
			//Step 3: Delete enemy
			Destroy(closest);
		}
		//otherwise, do nothing
		
	}
	
	private void SpawnLight()
	{
		print("Got light?");
		if (gotlight)
		{
			print ("Yes");
			// Finds the light to remove by its scene name "Light(Clone)", so the spawned light
			// must carry that name.
			Destroy (GameObject.Find("Light(Clone)"));	
		}
		
		gotlight = true;
		Instantiate(mylight, transform.position, Quaternion.identity);
	}
	
	private void SpawnLullaby()
	{
		Instantiate(lullaby, transform.position, Quaternion.identity);
		Instantiate(lullabyexplosion, transform.position, Quaternion.identity);
	}
	
	private void SpawnLinearSpell(string name, Vector3 target, int flyspeed)
	{
		GameObject spawnplace = GameObject.Find("RecitalStart");
		// Example: spawn point (0,0,0) and target (0,0,25) give delta (0,0,1) after normalizing,
		// which yields an identity rotation.
		Vector3 delta = target - spawnplace.transform.position;
		debug1 = new Vector3(spawnplace.transform.position.x, spawnplace.transform.position.y, spawnplace.transform.position.z);
		debug2 = target;
		delta.Normalize();
		// Rotates local +Z onto delta, so the spawned object's forward points at the target, and
		// the force below pushes it there.
		Quaternion q = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, 1.0f), delta);
		
		if (name.Equals("Simple Spell"))
		{
			GameObject spawnedobject = (GameObject)Instantiate(simplespell, spawnplace.transform.position, q);
			spawnedobject.rigidbody.AddForce(spawnedobject.transform.forward*flyspeed);
		}
		if (name.Equals("Petrify"))
		{
			GameObject spawnedobject = (GameObject)Instantiate(petrifyspell, spawnplace.transform.position, q);
			spawnedobject.rigidbody.AddForce(spawnedobject.transform.forward*flyspeed);
		}
		
		
	}
	
	//Triggered when Light is destroyed, so we know we don't hvae light anymore
	public void LightDestroyed()
	{
		// Lets the next Light spell skip destroying a light that no longer exists.
		gotlight = false;
	}
	
	private Vector3 FindSpellTarget(int range)
	{
		GameObject camera = GameObject.Find("Main Camera");
		// Returns the camera position plus range units along its forward vector.
		return camera.transform.position + range*camera.transform.forward;
	}
}
