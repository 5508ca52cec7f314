using UnityEngine;

public class AIRayCaster : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Casts 10 units along world +Z from this position every frame.
		RaycastHit[] hits;
		Vector3 forward = new Vector3(0,0,5);
		hits = Physics.RaycastAll(this.transform.position, forward, 10);
	}
}
