/*
 * Quits the application when its 3D object is clicked, swapping textures on hover, press and
 * release. Application.Quit has no effect inside the editor.
 */
using UnityEngine;

public class Exit : MonoBehaviour {
	public int hoverCheck;
	public int clickCheck;
	
	public Texture upTex;
	public Texture downTex;
	public Texture overTex;
	
	void OnMouseOver(){
		renderer.material.mainTexture = overTex;
		
		hoverCheck = 1;
		clickCheck = 0;
		
		// The quit happens on the frame the button is pressed.
		if(Input.GetMouseButtonDown(0)){
			renderer.material.mainTexture = downTex;
			
			clickCheck = 1;
		
			if(clickCheck == 1 || hoverCheck == 1){
				Application.Quit();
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
	}
	
	void Update () {
		
	}
}
