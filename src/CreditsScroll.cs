using UnityEngine;

public class CreditsScroll : MonoBehaviour {

	public float alphaRaise;

	public float scrollSpeed;
	public GameObject credits;
	private float starttime;

	void Awake()
	{
		starttime = Time.time;
	}

	void Start () {


		//stops manager DarkOctave and Progress from existing so they will not interfere with game restart
		GameObject progressmanager = GameObject.Find("ProgressManager");
		if(progressmanager != null){
			Destroy(progressmanager);
		}
		GameObject darkoctavemanager = GameObject.Find("DarkOctaveManager");
		if(darkoctavemanager != null){
			Destroy(darkoctavemanager);
		}
	}
	
	// Update is called once per frame

	//Make sure menu stops when credits end
	void Update () {
		// Scrolling runs only from 5 to 109 seconds after Awake; at scrollSpeed 2 the credits rise
		// 208 units over those 104 seconds.
		if (starttime + 5 < Time.time && Time.time < starttime + 109 )
		{
			credits = GameObject.Find ("Credits");
			Vector3 v = new Vector3 (transform.position.x, transform.position.y + (scrollSpeed*Time.deltaTime), transform.position.z);
			transform.position = v;
		}

		// StartMenu loads 116 seconds after Awake, 7 seconds after scrolling stops.
		if(starttime + 116 < Time.time )
		{
			Application.LoadLevel("StartMenu");
		}

	}
}
