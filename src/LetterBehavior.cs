/*
 * While enabled, keeps the game paused on every frame and draws the letter frame using the same
 * screen proportions as the combo description frame.
 */
using UnityEngine;

public class LetterBehavior : MonoBehaviour {
	public Texture frame;
	// Use this for initialization
	void Start () {
	
	}
	
	void Update () {

		// Update still runs at timeScale 0, so these settings are reapplied every frame until this
		// component or its object is disabled.
		Time.timeScale = 0;
		Screen.showCursor = true;
		Screen.lockCursor = false;
		GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = false;
		GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = false;
		GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = false;
	}

	void OnGUI(){
		GUI.DrawTexture(new Rect((Screen.width*22/100), (Screen.height*1/30), (Screen.width*4/7), (Screen.height*95/100)), frame);

	}
}
