using UnityEngine;

public class FloatingNote : MonoBehaviour {
	// Use this for initialization
	void Start () {
	}

	// Update is called once per frame
	void Update () {
		GameObject maincam = GameObject.Find ("Main Camera");
		if (maincam != null) {
			// Y is zeroed so the note turns only around the vertical axis toward the camera and
			// never tilts.
			Vector3 camrotpos = new Vector3(maincam.transform.position.x - transform.position.x,
			                      0, maincam.transform.position.z
			                               - transform.position.z);
			transform.rotation = Quaternion.LookRotation(camrotpos);
		}
	}
}
