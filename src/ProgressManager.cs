/*
 * Carries the checkpoint and learnt spells across scene loads. The first instance is kept with
 * DontDestroyOnLoad, and any later one destroys itself. LevelLoader calls MoveOctaveToCheckpoint
 * and AssignRepertoireToOctave when each scene starts, and SaveLearntSpells and
 * SaveOctaveToCheckpoint before leaving a level. The saved repertoire holds new Combo objects
 * copied from RecitalCombat rather than references to its list entries.
 */
using UnityEngine;
using System.Collections.Generic;

public class ProgressManager : MonoBehaviour {


	public int lastcheckpoint;
	List<Combo> savedrepertoire;
	
	void Awake(){
		
		Debug.Log("Last check: "+lastcheckpoint);
		// The count includes this object, so more than one means an earlier manager already
		// exists. Renaming the duplicate keeps GameObject.Find("ProgressManager") from returning
		// it before the deferred Destroy takes effect.
		GameObject[] manager = GameObject.FindGameObjectsWithTag("ProgressManager");
		if(manager.Length>1)
		{
			Destroy(gameObject);
			Destroy(this);
			this.gameObject.name = "DestroyingObject";
		}
		else{
			//Init stuff here
			lastcheckpoint = 0;
			savedrepertoire = new List<Combo>();
			DontDestroyOnLoad(gameObject);
			DontDestroyOnLoad(this);
			
			RecitalCombat combo = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>();
			
		}
		

	}
	
	// Use this for initialization
	void Start () {
	
		
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	public void AssignRepertoireToOctave()
	{
		//Assign new repertoire stat here
		RecitalCombat repertoirestart = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>();
		
		// An empty saved list means nothing carried over, so spells are granted by scene name.
		// Level_1 and Level_2 grant none, Level_3 grants Petrify, Level_4 adds Lullaby and Shield,
		// and any other scene gets all five. The result is then saved with checkpoint 0.
		if(savedrepertoire.Count == 0)
		{
			Debug.LogWarning("Assigning new spells to octave");
			string level = Application.loadedLevelName;
			switch(level)
			{
		        case "Level_1":
					break;
		        case "Level_2":
					break;
		        case "Level_3":
				 	repertoirestart.LearnCombo("Petrify");
		            break;
		        case "Level_4":
					repertoirestart.LearnCombo("Lullaby");
					repertoirestart.LearnCombo("Petrify");
		            repertoirestart.LearnCombo("Shield");
		            break;
				case "Level_5":
					repertoirestart.LearnCombo("Lullaby");
					repertoirestart.LearnCombo("Petrify");
					repertoirestart.LearnCombo("Light");
					repertoirestart.LearnCombo("Shield");
					repertoirestart.LearnCombo("Absorb");
					break;
		        default:
					repertoirestart.LearnCombo("Lullaby");
					repertoirestart.LearnCombo("Petrify");
					repertoirestart.LearnCombo("Light");
					repertoirestart.LearnCombo("Shield");
					repertoirestart.LearnCombo("Absorb");
		            break;
		    }
			SaveOctaveToCheckpoint(0); //Save the learned spells
			
		}else{
			Debug.LogWarning("Carrying over from previous level");
			
			// Otherwise each saved combo is learnt or unlearnt to match its saved flag, and combos
			// absent from the saved list keep their current state.
			foreach(Combo c in savedrepertoire)
			{
				if(c.learnt)
				{
					Debug.LogWarning(c.name+" is learned");
					repertoirestart.LearnCombo(c.name);
				}else{
					Debug.LogWarning(c.name+" is NOT learned");
					repertoirestart.UnlearnCombo(c.name);
				}
				
			}
		}
	
	
	}
	
	public void SaveLearntSpells()
	{
		// Replaces the list instead of appending, so each save holds only the current repertoire.
		savedrepertoire = new List<Combo>();
		List<Combo> rep = GameObject.Find("RecitalStart").GetComponent<RecitalCombat>().Repertoire;
		foreach(Combo c in rep)
		{
			
			Combo newc = new Combo(c.name, c.combosequence, c.learnt);
			savedrepertoire.Add(newc);
					
		}
	}
	
	public void SaveOctaveToCheckpoint(int checkpoint)
	{
		lastcheckpoint = checkpoint;
		SaveLearntSpells();
	}
	
	public void MoveOctaveToCheckpoint()
	{
		GameObject[] checkpoints = GameObject.FindGameObjectsWithTag("Checkpoint");
		//Found all checkpoints, now assign correct one
		foreach(GameObject checkpoint in checkpoints)
		{
			
			int checkpointnumber = checkpoint.GetComponent<Checkpoint>().checkpoint;
			//is correct checkpoint number?
			if(checkpointnumber == lastcheckpoint){
				
				//Move octave
				GameObject octave = GameObject.Find("Octave");
				// Places Octave 2 units above the first checkpoint whose number matches
				// lastcheckpoint. If none matches, Octave is not moved.
				octave.transform.position = new Vector3(checkpoint.transform.position.x,checkpoint.transform.position.y+2,checkpoint.transform.position.z);
				break;
			}
			
			
		}
	}
	
	
	
}
