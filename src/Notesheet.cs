using UnityEngine;

public class Notesheet : MonoBehaviour {


	public string learnspell;
	public GameObject repertoireScreen;
	private Tutorial tutorial;
	public GameObject newAbilitySound;
	
	// Use this for initialization
	void Start () {
		GameObject tut = GameObject.Find("Tutorial");
		if(tut != null){
			tutorial = tut.GetComponent<Tutorial>();
		}
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			//Open the repertoir list view from here
		
			repertoireScreen.SetActiveRecursively(true);
			//Pause the game
			//Set cursor back to the visible mode
			//Disable Input collection and Cursor Hiding scripts
			
			Time.timeScale = 0.0f;
			
			Screen.showCursor = true;
			Screen.lockCursor = false;
			GameObject.Find("GUIManager").GetComponent<CursorHide>().enabled = false;
		
            GameObject.Find("Octave").GetComponentInChildren<MouseControl>().enabled = false;
            GameObject.Find("Main Camera").GetComponent<MouseControl>().enabled = false;
            GameObject.Find("RepertoirGUI").GetComponent<KeyListener>().enabled = true;
		
			GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().LearnCombo(learnspell);
			Instantiate(newAbilitySound,transform.position,Quaternion.identity);
			
			// Destroy is deferred to the end of the frame, so the tutorial lines below still run.
			Destroy(gameObject);
			// tutorial is only set if a Tutorial object existed at Start, so these levels need
			// one.
			if(Application.loadedLevelName.Equals("Level_1")){
				tutorial.Tutpop(tutorial.recital);	
			}
			if(Application.loadedLevelName.Equals("Level_2")){
				tutorial.PickedNote2 = true;
			}
		
		
		}
	}


}
