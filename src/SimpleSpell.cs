using UnityEngine;

/// <summary>
/// Damage projectile with a range limit, a bounce-back off the Giant Clock and guest of honor, and
/// puzzle interactions.
/// </summary>
public class SimpleSpell : MonoBehaviour {

	public int damage;
	//Max distance this projectile can fly
	public float distance = 30.0f;
	Vector3 distancebegin;
	public GameObject hitexplosion;
	//How fast it returns to octave
	public float returnspeed;

    public GameObject barrierClueSource;
    public GameObject glassBreakSource;
    public GameObject bigPuzzleHint;
	
	// Use this for initialization
	void Awake () {
		distancebegin = transform.position;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Past the range it explodes and removes itself even without a hit.
		Vector3 dist = new Vector3(transform.position.x-distancebegin.x, transform.position.y-distancebegin.y, transform.position.z-distancebegin.z);
		if (dist.magnitude > distance)
		{
			//Explode
			Instantiate(hitexplosion, transform.position, Quaternion.identity);
			//die
			Destroy(gameObject);
			Debug.Log("Exploded because of distance");
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		//Don't touch yourself or special consts
		Debug.Log("Triggered with " + other.name);
		// These are matched by exact name or tag, and the spell flies through them untouched.
		// Spawned prefabs carry the "(Clone)" suffix.
		if (other.name.Equals("Octave") || other.name.Equals("Lullaby(Clone)") || other.name.Equals("GiantClockWarningCircle(Clone)") || other.name.Equals("Checkpoint") || other.name.Equals("GiantClockBigHand(Clone)") || other.tag.Equals("SoundTrigger"))
		{}
		//Don't detonate on Giant Clock, Octave automatically returns spell to itself
		else
		if (other.tag.Equals("GiantClock") || other.tag.Equals("BoredGuestOfHonor"))
		{
			//Stop moving
			rigidbody.velocity = Vector3.zero;
			//Point toward octave
			Vector3 delta = distancebegin-transform.position;
			// The spell aims back at its spawn point, not at Octave's current position. Velocity
			// was zeroed first, so only the return force moves it.
			delta.Normalize();
			Quaternion q = Quaternion.FromToRotation(new Vector3(0.0f, 0.0f, 1.0f), delta);
			transform.rotation = q;
			
			//Fly quickly
			rigidbody.AddForce(transform.forward*returnspeed);
		
		}

        else
        if (other.name.Equals("ChestCollider"))
        {
            // The chest, and the sound barrier puzzle below, do not destroy the spell, so it keeps
            // flying until its range runs out.
            other.GetComponent<ChestOpen>().openUp();
            if (GameObject.Find("Tutorial").GetComponent<Tutorial>().TutNoteWait == true)
            {
                GameObject.Find("Tutorial").GetComponent<Tutorial>().Tutpop(GameObject.Find("Tutorial").GetComponent<Tutorial>().note);
                // Clearing the flag shows the tutorial popup only once.
                GameObject.Find("Tutorial").GetComponent<Tutorial>().TutNoteWait = false;
            }
            return;
        }

        else if (other.name.Equals("SoundBarrierPuzzle"))
        {
            // show hint about the big sound barrier puzzle
            Instantiate(bigPuzzleHint, transform.position, Quaternion.identity);
        }

        else
        {
            Debug.Log("TAG IS: " + other.tag);
            // Any other collider makes the spell burst here and always destroys it after the
            // effects below.
            Instantiate(hitexplosion, transform.position, Quaternion.identity);

            //if enemy, damage
            if (other.tag.Equals("Enemy"))
            {
                // Objects tagged Enemy must carry Enemy1. Linked enemies aggro before damage is
                // taken.
                other.GetComponent<Enemy1>().AggroLinked();
                other.GetComponent<Enemy1>().Damage(damage);
            }
                //if glass, shatter
            else if (other.tag.Equals("Glass"))
            {
                Instantiate(glassBreakSource, transform.position, Quaternion.identity);
                // Glass is removed outright, whatever the damage.
                Destroy(other.gameObject);
            }
                // if a sound barrier that has clue text attached to it
            else if (other.tag.Equals("SoundBarrier"))
            {
                // show floating clue about what this sound barrier is for
                Instantiate(barrierClueSource, transform.position, Quaternion.identity);
            }

            // Destroy self
            Destroy(gameObject);
            Debug.Log("Exploded because of hit");
        }
    }
}
