/*
 * Escape toggles a pause. At normal time scale it freezes time, frees the cursor, disables cursor
 * hiding and mouse look, and shows the primary menu. When frozen, it restores these and hides the
 * in-game menu.
 */
using UnityEngine;

public class StopGame : MonoBehaviour {
	public GameObject InGameMenuPrimary;
	public GameObject InGameMenu;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Only a time scale of exactly 1 or 0 is handled; any other value ignores Escape.
		if (Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 1){
			Time.timeScale = 0;
			Screen.showCursor = true;
			Screen.lockCursor = false;
			GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = false;
			GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = false;
			InGameMenuPrimary.SetActiveRecursively(true);
		}else if(Input.GetKeyDown(KeyCode.Escape) && Time.timeScale == 0){
			Time.timeScale = 1;
			Screen.lockCursor = true;
			GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = true;
			GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = true;	
			GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = true;
			InGameMenu.SetActiveRecursively(false);
		}
	}
}
