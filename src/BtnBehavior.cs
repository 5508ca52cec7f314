/*
 * Makes a 3D object act as a menu button. Hovering swaps in the over texture and plays the over
 * sound once per hover. Pressing the left button plays the click sound, shows nextMenu and hides
 * prevMenu.
 */
using UnityEngine;

public class BtnBehavior : MonoBehaviour {
	public int hoverCheck;
	public int clickCheck;
	public int audioCheck;
	
	public Texture upTex;
	public Texture downTex;
	public Texture overTex;
	
	public GameObject nextMenu;
	public GameObject prevMenu;
	
	public AudioClip overSound;
	public AudioClip downSound;
	
	void OnMouseOver(){
		renderer.material.mainTexture = overTex;
		
		// audioCheck stays 1 until OnMouseExit clears it, so the hover sound plays once per entry
		// rather than on every frame OnMouseOver runs.
		if(audioCheck == 0){
			audio.clip = overSound;
			audio.Play();
			audioCheck = 1;
		}
		
		hoverCheck = 1;
		clickCheck = 0;
		
		if(Input.GetMouseButtonDown(0)){
			renderer.material.mainTexture = downTex;
			
			audio.clip = downSound;
			audio.Play();
			
			clickCheck = 1;
		
			if(clickCheck == 1 || hoverCheck == 1){
				renderer.material.mainTexture = upTex;
				// The menu switch happens on the frame the button is pressed, not when it is
				// released.
				nextMenu.SetActiveRecursively(true);
				prevMenu.SetActiveRecursively(false);
			}
		}
		
		if(Input.GetMouseButtonUp(0)){
			renderer.material.mainTexture = upTex;
			clickCheck = 0;
		}
	}
	
	void OnMouseExit(){
		renderer.material.mainTexture = upTex;
		hoverCheck = 0;
		audioCheck = 0;
	}
	
	void Update () {
		
	}
}
