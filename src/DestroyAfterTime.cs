using UnityEngine;

public class DestroyAfterTime : MonoBehaviour {
	
	public float time;
	float timestart;
	
	// Use this for initialization
	void Awake () {
		// Timing starts at Awake, counting from instantiation.
		timestart = Time.time;
	}
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		
		if(timestart+time < Time.time){
			Destroy (gameObject);
		}
		
	}
}
