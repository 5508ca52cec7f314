/*
 * Tab toggles pause. While running, Tab sets timeScale to 0, shows and frees the cursor, disables
 * the cursor hider and mouse controls, and opens the dissonance menu. While paused, Tab reverses
 * those steps and hides the repertoire menu. A fixed 140 by 96 texture is drawn at the top left
 * every frame.
 */
using UnityEngine;

public class KeyListener : MonoBehaviour {
	public GameObject dissonanceMenu;
	public GameObject repertoirMenu;
	
	public Texture guiMenuButtons;
	
	void Start () {
		
	}
	//for pause menu
	void Update () {
		// timeScale doubles as the pause state, so any value other than exactly 0 or 1 makes Tab
		// do nothing.
		if(Input.GetKeyDown(KeyCode.Tab) && Time.timeScale == 1){
			Time.timeScale = 0;
			Screen.showCursor = true;
			Screen.lockCursor = false;
			GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = false;
			GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = false;
			GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = false;
			
			dissonanceMenu.SetActiveRecursively(true);
		}else if(Input.GetKeyDown(KeyCode.Tab) && Time.timeScale == 0){
			Time.timeScale = 1;
			Screen.lockCursor = true;
			GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = true;
			GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = true;
			GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = true;
			
			repertoirMenu.SetActiveRecursively(false);
		}
	}
	
	void OnGUI(){
		GUI.DrawTexture(new Rect(0, 0, 140, 96), guiMenuButtons);
	}
}
