/*
 * Draws a centred button one seventh of the screen wide at height fraction ypos. Clicking it
 * spawns the click sound, sets Time.timeScale back to 1 and loads StartMenu.
 */
using UnityEngine;

public class InGameExitBtnBehavior : MonoBehaviour{
	public float ypos;
	public GameObject clickdownsound;
	public GUIStyle style;
	public Texture btn;
	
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
		Time.timeScale = 1;
		Application.LoadLevel("StartMenu");
    }
	}
	
}
