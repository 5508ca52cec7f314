using UnityEngine;

public class StartGame : MonoBehaviour {
	
	//check if model is clicked and load first level
	void OnMouseOver () {
		// Loads Level_1 on a left press while the cursor is over this object's collider.
		if(Input.GetMouseButtonDown(0)){
			Application.LoadLevel("Level_1");
		}
	}

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
