using UnityEngine;

public class PetrifySpell : MonoBehaviour {

	public float distance=30.0f;
	Vector3 distancebegin;
	public GameObject hitexplosion;
	public float petrifyduration;
	
	
	// Use this for initialization
	void Awake () {
		// Awake records the spawn position before the projectile moves. Range is measured from
		// there.
		distancebegin = transform.position;
	}
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		Vector3 dist = new Vector3(transform.position.x-distancebegin.x, transform.position.y-distancebegin.y, transform.position.z-distancebegin.z);
		// Past the range it explodes and removes itself even without a hit.
		if (dist.magnitude > distance)
		{
			//Explode
			Instantiate(hitexplosion, transform.position, Quaternion.identity);
			//die
			Destroy(gameObject);
		}
	}
	
	void OnTriggerEnter(Collider other)
	{
		Debug.Log("Triggered with " + other.name);
		
		//If this other object isnt octave or a special object, explode (dont want to hit octave)
		if (!other.name.Equals("Octave") && !other.name.Equals("Lullaby(Clone)") && !other.name.Equals("GiantClockWarningCircle(Clone)") && !other.name.Equals("Checkpoint") && !other.tag.Equals("SoundTrigger"))
		{
			// Only exact object names and the SoundTrigger tag are passed through. Renaming those
			// objects makes the spell burst on them.
			Instantiate(hitexplosion, transform.position, Quaternion.identity);
			
			//if enemy, petrify
			if (other.tag.Equals("Enemy"))
			{
				
				// Objects tagged Enemy must carry Enemy1. Linked enemies aggro before the petrify
				// is applied.
				other.GetComponent<Enemy1>().AggroLinked();
				other.GetComponent<Enemy1>().AddStatusEffect("Petrify", petrifyduration);
			}
			
			Destroy(gameObject);
		}
		
		
		
		
		
	}
}
