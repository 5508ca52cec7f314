/*
 * Changes scene after a delay. OctaveDied and CompletedLevel only record the request time, and
 * Update then reloads the current scene after restarttime or loads the next one after proceedtime.
 * On scene start it asks ProgressManager to place Octave at the saved checkpoint and restore the
 * learnt spells. Proceed saves the spells and resets the checkpoint to 0, then loads the levels in
 * fixed order from Level_1 to Level_4 and then Credits.
 */
using UnityEngine;

public class LevelLoader : MonoBehaviour {
	//Level loader, loads levels from here



	private bool preparingtorestart;
	private bool preparingtoproceed;
	public float restarttime;
	public float proceedtime;
	private float requestedrestarttime;
	private float requestedproceedtime;
	
	void Awake()
	{
		preparingtorestart = false;
		preparingtoproceed = false;

	}

	// Use this for initialization
	void Start () {
		ProgressManager manager = GameObject.Find("ProgressManager").GetComponent<ProgressManager>();
		
		manager.MoveOctaveToCheckpoint();
		manager.AssignRepertoireToOctave();
	
	}
	// Update is called once per frame
	void Update () {
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.I)) // Rapid level skipping, for testing
		{
			Proceed();
		}	
		
		if(preparingtorestart && requestedrestarttime + restarttime<Time.time)
		{
			Restart();
		}
		if(preparingtoproceed && requestedproceedtime + proceedtime<Time.time)
		{
			Proceed();
		}
	}
	
	public void OctaveDied()
	{
		// Repeated calls keep the first request time, so further deaths don't push the restart
		// back.
		if(!preparingtorestart)
		{
			requestedrestarttime = Time.time;
			preparingtorestart = true;
		}
	}
	
	public void CompletedLevel()
	{
		if(!preparingtoproceed)
		{
			requestedproceedtime = Time.time;
			preparingtoproceed = true;
		}	
	}
	
	//Restart current level
	private void Restart()
	{
		// In Level_4, DarkOctaveManager saves its octaves before the scene reloads.
		if(Application.loadedLevelName.Equals("Level_4"))
        {
			GameObject.Find("DarkOctaveManager").GetComponent<DarkOctaveManager>().SaveOctaves();
		}
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	//Proceed to next level
	private void Proceed()
	{
		
		GameObject.Find("ProgressManager").GetComponent<ProgressManager>().SaveLearntSpells();	
		GameObject.Find("ProgressManager").GetComponent<ProgressManager>().SaveOctaveToCheckpoint(0);
	
		// Any other scene name, including Credits, loads nothing, but the spells and checkpoint
		// are still saved first.
		switch(Application.loadedLevelName)
		{
	        case "Level_1":
	            Application.LoadLevel("Level_2");
	            break;
	        case "Level_2":
				Application.LoadLevel("Level_3");
	            break;
	        case "Level_3":
				Application.LoadLevel("Level_4");
	            break;
	        case "Level_4":
				Application.LoadLevel("Credits");
	            break;
	    }
		
	}
	
}
