/*
 * Drives a spotlight that hangs 15 units above the Octave and points straight down. Over duration
 * seconds its spot angle and intensity shrink linearly toward minangle and minintensity. Then it
 * notifies the Octave's OctaveRecitalSpawner and destroys itself.
 */
using UnityEngine;

public class LightSpell : MonoBehaviour {

	public float duration;
	public float minangle;
	public float minintensity;
	private float startangle;
	private float startintensity;
	private float starttime;

	void Awake(){
		startangle = light.spotAngle;
		startintensity = light.intensity;
		starttime = Time.time;
	}

	// Use this for initialization
	void Start () {
		transform.rotation = Quaternion.Euler (new Vector3 (90, 0, 0));

	}
	
	// Update is called once per frame
	void Update () {
		Vector3 octpos = GameObject.Find ("Octave").transform.position;
		Vector3 lightpos = new Vector3 (octpos.x, octpos.y + 15, 
		                                octpos.z);
	
		transform.position = lightpos;
		if (starttime + duration < Time.time) {
			GameObject octave = GameObject.Find ("Octave");
			if (octave != null){
				octave.GetComponent<OctaveRecitalSpawner>().LightDestroyed();
				Destroy(gameObject);
			}
		}
		else {
			// ratio falls from 1 at start to 0 at expiry; with duration 10, four seconds in gives
			// 0.6, so the angle is 0.6 of startangle plus 0.4 of minangle.
			float ratio = (starttime + duration - Time.time) / duration;
			Light thislight = GetComponent<Light>();
			thislight.spotAngle = ratio * startangle + (1 - ratio) * minangle;
			thislight.intensity = ratio * startintensity + (1 - ratio) * minintensity;
		}
	}
}
