/*
 * Draws a centred button at height fraction ypos that resumes play when clicked. It sets
 * Time.timeScale to 1 and locks the cursor. It then re-enables CursorHide on GUIManager and
 * MouseControl on Octave's child and on Main Camera, and deactivates prevMenu with its children.
 */
using UnityEngine;

public class InGameResumeBtnBehavior : MonoBehaviour{
	public float ypos;
	public GameObject clickdownsound;
	public GUIStyle style;
	public Texture btn;
	public GameObject prevMenu;
	public AudioClip overSound;
	public AudioClip downSound;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
	
	void OnGUI () {
	GUI.skin.button = style;
    GUI.depth = 1;
    if (GUI.Button(new Rect(Screen.width/2 - Screen.width/7/2, Screen.height*ypos, Screen.width/7, Screen.height/14), btn)) {
	Instantiate (clickdownsound, transform.position, Quaternion.identity);
	Time.timeScale = 1f;
	Screen.lockCursor = true;
	//enabling cursor
	GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = true;
	//enabling mouse controlls
	GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = true;
	GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = true;
	
	prevMenu.SetActiveRecursively(false);
	}
	}
	
}
