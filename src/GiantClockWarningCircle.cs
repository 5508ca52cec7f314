/*
 * Marks an area that explodes after an object named GiantClockBigHand(Clone) enters its trigger.
 * OnTriggerEnter only sets exploding. The next Update deals octavedamage to Octave and enemydamage
 * to each Enemy-tagged object strictly within exploderadius, then destroys the circle.
 */
using UnityEngine;

public class GiantClockWarningCircle : MonoBehaviour {

	public int enemydamage;
	public int octavedamage;
	public float exploderadius;
	private bool getreadytoexplode;
	private bool exploding;
	
	// Use this for initialization
	void Start () {
		getreadytoexplode = false;
	}
	
	// Update is called once per frame
	void Update () {
		if (exploding) {
		
			Vector3 octposition = GameObject.Find("Octave").transform.position;
			if((this.transform.position - octposition).magnitude < exploderadius){
				GameObject.Find("Octave").GetComponent<OctaveStatus>().Damage(octavedamage);
			}
			GameObject[] enemys = GameObject.FindGameObjectsWithTag("Enemy");
			foreach(GameObject enemy in enemys){
				Vector3 relativeposition = enemy.transform.position - this.transform.position;
				if(relativeposition.magnitude < exploderadius){
					enemy.GetComponent<Enemy1>().Damage(enemydamage);
				}
			}
			Destroy (gameObject);
				
		}
	
	}
	
	void OnTriggerEnter(Collider other){
		if(other.name.Equals("GiantClockBigHand(Clone)")){
			Debug.LogWarning ("YOOOOOOOOOOOO!"+Time.time);
			exploding = true;
			
		}
	
	}
}
