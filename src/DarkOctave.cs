using UnityEngine;

public class DarkOctave : MonoBehaviour {
	
	public GameObject picture1;
	public GameObject picture2;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// Any collider entering starts the fades. The object then removes itself so this fires once.
	/// </summary>
	void OnTriggerEnter(Collider other) {
		this.picture1.GetComponent<PictureFade>().BeginFadingInSeconds(1.0f);
		
		// picture2 is optional.
		if(this.picture2 != null) {
			this.picture2.GetComponent<PictureFade>().BeginFadingInSeconds(8.0f);
		}
		Destroy (this.gameObject);
	}
}
