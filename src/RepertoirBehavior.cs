/*
 * OnGUI button that plays the click sound, shows nextMenu and hides prevMenu. xPos and yPos are
 * screen fractions for its corner.
 */
using UnityEngine;

public class RepertoirBehavior : MonoBehaviour {
	public float xPos;
	public float yPos;
	
	public GUIStyle style;
	public Texture btn;
	
	public GameObject nextMenu;
	public GameObject prevMenu;
	
	public AudioClip overSound;
	public AudioClip downSound;
	
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI(){
		GUI.skin.button = style;
		if(GUI.Button(new Rect(Screen.width*xPos, Screen.height*yPos, Screen.width/7, Screen.height/14), btn)){
			audio.clip = downSound;
			audio.Play();
			nextMenu.SetActiveRecursively(true);
			// When both fields point to the same menu, skipping the hide stops the button from
			// closing the menu it just opened.
			if(prevMenu != nextMenu){
				prevMenu.SetActiveRecursively(false);
			}
		}
	}
}
