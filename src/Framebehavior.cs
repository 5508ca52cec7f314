using UnityEngine;

public class Framebehavior : MonoBehaviour {
	public float frameResizeX;
	public float frameResizeY;
	public Texture frame;
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnGUI () {
		
   		// Depth 2 keeps the frame behind the depth-1 buttons.
   		GUI.depth = 2;
    	// Centred, with size as fractions of the screen, e.g. 0.5 gives half width and height.
    	GUI.DrawTexture( new Rect (Screen.width/2-Screen.width*frameResizeX/2, Screen.height/2-Screen.height*frameResizeY/2, Screen.width*frameResizeX, Screen.height*frameResizeY), frame);
			
	}
}
