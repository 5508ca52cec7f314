/*
 * Shows a tutorial image and pauses the game until the left mouse button is clicked. Tutpop sets
 * the image and stops time, and other scripts call it. In Level_2 the dissonance tip appears on
 * the first frame, and the cd tip follows a click once TutFortWait is false.
 */
using UnityEngine;

public class Tutorial : MonoBehaviour {

	public Texture movement;
	public Texture note;
	public Texture recital;
	public Texture tab;
	public Texture dissonance;
	public Texture fortissimo;
	private Texture currentTexture;
	
	public bool tutorialRunning;
	
	public bool PickedNote;
	public bool PickedNote2;
	public Texture cd;
	
	public bool TutMoveWait = true;
	public bool TutNoteWait = true;
	public bool TutRecWait = true;
	public bool TutTabWait = true;
	public bool TutDissWait = true;
	public bool TutFortWait = true;
	public bool TutCdWait = true;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetMouseButtonDown(0)){
			Debug.Log(PickedNote);
			if(tutorialRunning){
				tutorialRunning = false;
			 	// If PickedNote is set, time stays stopped after the image is dismissed.
			 	if(!PickedNote){
					Time.timeScale = 1;
				}
			}		
			if(Application.loadedLevelName.Equals("Level_2")){
				if(!TutFortWait){
					if(TutCdWait){
						Tutpop(cd);
						TutCdWait = false;
					}
				}	
			}	
		}
		
		if(Application.loadedLevelName.Equals("Level_2")){
			if(TutDissWait){
				Tutpop(dissonance);
				TutDissWait = false;
			}
	
		}
	}
	
	void OnGUI()
	{
		if(tutorialRunning){
			// The image is 3/7 of the screen wide, centred horizontally, a quarter of the screen
			// high, with its top a third of the way down. Integer division, for example: width
			// 1400 gives 600 wide at x 400.
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width*3/7/2,Screen.height/3,Screen.width*3/7,Screen.height/4),currentTexture);
		}
	}
	
	public void Tutpop(Texture t){
		currentTexture = t;
		tutorialRunning = true;
		Time.timeScale = 0;
	}
}
