/*
 * Draws a centred menu button at height fraction ypos. On click it spawns the click sound,
 * activates nextMenu with all its children, then deactivates prevMenu.
 */
using UnityEngine;

public class IngameButtonBehavior : MonoBehaviour{
	public float ypos;
	public GUIStyle style;
	public Texture btn;
	public GameObject nextMenu;
	public GameObject prevMenu;
	public GameObject clickdownsound;
	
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
		nextMenu.SetActiveRecursively(true);
		prevMenu.SetActiveRecursively(false);
    }
	}
	
}
