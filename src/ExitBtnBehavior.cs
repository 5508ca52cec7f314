/*
 * Draws an OnGUI button that closes the pause menu. It restores timeScale to 1, locks the cursor,
 * re-enables the cursor hider and both mouse controls, and hides prevMenu. In Level_1 or Level_2
 * it also shows any tutorial popup that was waiting for the menu to close.
 */
using UnityEngine;

public class ExitBtnBehavior : MonoBehaviour {
	public float xPos;
	public float yPos;
	
	public GUIStyle style;
	public Texture exitBtn;
	
	public GameObject prevMenu;
	
	public AudioClip overSound;
	public AudioClip downSound;

	private Tutorial tutorial;
	
	//Hooks Exit button to render continuation of game
	// Use this for initialization
	void Start () {
		// tutorial stays null when no Tutorial object exists. The level-name tests below
		// short-circuit before it is read, so scenes other than Level_1 and Level_2 work without
		// one.
		GameObject g = GameObject.Find("Tutorial");
		if(g != null){
			tutorial = g.GetComponent<Tutorial>();
		}
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//Graphical user interface that allows button to be clicked and continues game.
	void OnGUI(){
		// This replaces the button style in the shared GUI skin, which also affects other buttons
		// drawn later in the same frame.
		GUI.skin.button = style;
		// The button is 1/7 of the screen wide and 1/14 high, with xPos and yPos as screen
		// fractions for its corner.
		if(GUI.Button(new Rect(Screen.width*xPos, Screen.height*yPos, Screen.width/7, Screen.height/14), exitBtn)){
			Time.timeScale = 1;
			Screen.lockCursor = true;
			GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = true;
			GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = true;
			GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = true;
			
			prevMenu.SetActiveRecursively(false);
			if(Application.loadedLevelName.Equals("Level_1") && tutorial.TutMoveWait){
				tutorial.Tutpop(tutorial.movement);
				tutorial.TutMoveWait = false;
			}
			// The tab popup needs both the wait flag and a picked note. PickedNote is cleared so
			// the popup appears only once per pickup.
			if(Application.loadedLevelName.Equals("Level_1") && tutorial.TutTabWait && (tutorial.PickedNote == true)){
				tutorial.Tutpop(tutorial.tab);
				tutorial.TutTabWait = false;
				tutorial.PickedNote = false;
			}

			if(Application.loadedLevelName.Equals("Level_2") && tutorial.TutFortWait && (tutorial.PickedNote2 == true)){
				tutorial.Tutpop(tutorial.fortissimo);
				tutorial.TutFortWait = false;
			}
		}
	}
}
