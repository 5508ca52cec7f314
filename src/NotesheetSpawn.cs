using UnityEngine;

public class NotesheetSpawn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// While inactive this object gets no trigger events.
		gameObject.active = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			// PickedNote true makes a tutorial click leave Time.timeScale unchanged.
			GameObject.Find("Tutorial").GetComponent<Tutorial>().PickedNote = true;
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().CompletedLevel();
		
		}
	}
	
}
