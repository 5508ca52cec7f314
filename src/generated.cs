using UnityEngine;
using System.Collections.Generic;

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
		// Proceed runs on every frame the keys are held, not once.
		if(Input.GetKey(KeyCode.LeftShift) && Input.GetKey(KeyCode.I)) // Rapid level skipping, for testing
		{
			Proceed();
		}	
		
		// Time.time is scaled time, so while Time.timeScale is 0 the restart and proceed delays do
		// not run down.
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
		// Only the first call records the time, so repeated deaths do not push the restart later.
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
		// Only on Level_4 does DarkOctaveManager save its octaves before the reload.
		if(Application.loadedLevelName.Equals("Level_4"))
        {
			GameObject.Find("DarkOctaveManager").GetComponent<DarkOctaveManager>().SaveOctaves();
		}
		Application.LoadLevel(Application.loadedLevelName);
	}
	
	//Proceed to next level
	private void Proceed()
	{
		
		// SaveOctaveToCheckpoint also saves the spells; checkpoint 0 makes the next level start at
		// its first checkpoint.
		GameObject.Find("ProgressManager").GetComponent<ProgressManager>().SaveLearntSpells();	
		GameObject.Find("ProgressManager").GetComponent<ProgressManager>().SaveOctaveToCheckpoint(0);
	
		// Any other scene name, Credits included, loads nothing.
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

public class MobSpawner : MonoBehaviour {

	public GameObject enemy;
	private float lastspawn;
	public float spawnrate;// in seconds
	public int enemiesfromthisspawner;

	private GameObject enemy1;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
		if(lastspawn + spawnrate < Time.time)
		{
			SpawnMob();
			// The timer restarts even when nothing was spawned.
			lastspawn = Time.time;
		}
	}
	
	void SpawnMob()
	{
		// At most one enemy from this spawner is alive at a time; a destroyed enemy compares equal
		// to null, which allows the next spawn. The count is only checked for being above zero.
		if(enemiesfromthisspawner>0 && enemy1 == null)
        {
			enemy1 = (GameObject)Instantiate(enemy, transform.FindChild("SpawnLocation").position, Quaternion.identity);
		}
	}
	
	void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "exclamationmark2.png");
    }
}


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

public class NotesheetSpawn : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
		// While inactive this object gets no trigger events.
		gameObject.active = false;
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			// PickedNote true makes a tutorial click leave Time.timeScale unchanged.
			GameObject.Find("Tutorial").GetComponent<Tutorial>().PickedNote = true;
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().CompletedLevel();
		
		}
	}
	
}

public class PictureFade : MonoBehaviour {

    private Material material;
    private bool fadein,fadeout;
    public float fadeintime;
    public float stayfadedintime;
    public float fadeouttime;
    private float starttime;

    // Use this for initialization
    void Start()
    {
        // renderer.material gives this object its own material instance, so fading does not touch
        // other objects using the same material.
        material = gameObject.renderer.material;
        // The picture starts fully transparent and stays so until BeginFadingInSeconds is called.
        material.color = new Color(material.color.r, material.color.g, material.color.b, 0.0f);
    }

    // Update is called once per frame
    void Update()
    {
        if (fadein)
        {
            //Increase color alpha until 1
            Color col = new Color(material.color.r, material.color.g, material.color.b, ((Time.time - starttime) / fadeintime));
            material.color = col;

            if (starttime + fadeintime + stayfadedintime < Time.time)
            {
                fadein = false;
                fadeout = true;
            }

        }
        else if (fadeout)
        {
            //Decrease color alpha until 0
            Color col = new Color(material.color.r, material.color.g, material.color.b, 1 - ((Time.time - (starttime + fadeintime + stayfadedintime)) / fadeouttime));
            material.color = col;
            if (starttime + fadeintime + stayfadedintime + fadeouttime < Time.time)
            {
                Destroy(gameObject);
            }
        }
    }

    public void BeginFadingInSeconds(float seconds)
    {

        // starttime lies in the future by the given delay.
        starttime = Time.time + seconds;
        fadein = true;
    }

    void OnDrawGizmos()
    {
        Gizmos.DrawIcon(transform.position, "pictureframe.png");
    }
}


public class ProgressManager : MonoBehaviour {


	public int lastcheckpoint;
	List<Combo> savedrepertoire;
	
	void Awake(){
		
		Debug.Log("Last check: "+lastcheckpoint);
		GameObject[] manager = GameObject.FindGameObjectsWithTag("ProgressManager");
		// Singleton by tag: the manager carried over from an earlier level already exists, so the
		// scene's own copy removes itself and its inspector values are ignored.
		if(manager.Length>1)
		{
			Destroy(gameObject);
			Destroy(this);
			// Destroy only takes effect at the end of the frame, so the dying copy is renamed so
			// that GameObject.Find("ProgressManager") in LevelLoader.Start finds the persisted
			// manager and not this one.
			this.gameObject.name = "DestroyingObject";
		}
		else{
			//Init stuff here
			lastcheckpoint = 0;
			savedrepertoire = new List<Combo>();
			// Persisting keeps lastcheckpoint and savedrepertoire alive across level loads.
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
		
		// An empty list means nothing has been saved yet, so the level's default spells are given.
		// Any scene not listed gets the full set.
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
			// Saving here means a restart of this level takes the carry-over branch instead of the
			// defaults.
			SaveOctaveToCheckpoint(0); //Save the learned spells
			
		}else{
			Debug.LogWarning("Carrying over from previous level");
			
			// Spells are both learnt and unlearnt by name, so the scene's repertoire matches the
			// saved learnt flags.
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
		// New Combo objects are stored, so later changes to the live repertoire do not alter what
		// is restored.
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
				// Octave is placed 2 units above the checkpoint.
				octave.transform.position = new Vector3(checkpoint.transform.position.x,checkpoint.transform.position.y+2,checkpoint.transform.position.z);
				break;
			}
			
			
		}
	}
	
	
	
}

public class RollCredits : MonoBehaviour {
	
	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			//ROLL CREDITS AND MUSIC!
			GameObject.Find("LevelLoader").GetComponent<LevelLoader>().CompletedLevel();
		}
	}
	
	void OnDrawGizmos() {
        Gizmos.DrawIcon(transform.position, "exclamationmark2.png");
    }
}

public class SoundBarrierBehavior : MonoBehaviour
{	
	private int first;
	private int second;
	private int third;
	
	private bool soundR;
	
	private int doorCheck;
	
	private bool firstok;
	private bool secondok;
	private bool thirdok;
	
	private bool firstPillar;
    private bool secondPillar;
    private bool thirdPillar;
	
	public GameObject doorOpensSound;

	// Use this for initialization
	void Start ()
    {
		first = 3;
		second = 4;
		third = 1;
		
		firstok = false;
		secondok = false;
		thirdok = false;
        
		animation.Stop("idle");
	}
	
	// Update is called once per frame
	void Update ()
    {
		firstPillar = GameObject.Find("SoundPillarPrefab1").GetComponent<SoundPillarBehavior>().firstPillar;
		secondPillar = GameObject.Find("SoundPillarPrefab2").GetComponent<SoundPillarBehavior>().secondPillar;
		thirdPillar = GameObject.Find("SoundPillarPrefab3").GetComponent<SoundPillarBehavior>().thirdPillar;
        
        if (OctavePresence(40.0f))
        {
            // doorCheck is set to 1 on every frame the sequence is complete; Check moves it to 2,
            // so the sound and animation play once and the component removes itself.
            if (firstok && secondok && thirdok)
            {
                doorCheck = 1;
                Check();
                Destroy(transform.FindChild("DoorCollider").gameObject);
                if (doorCheck == 2)
                {
                    Destroy(this);
                }
            }
            else if (!firstPillar && !secondPillar && !thirdPillar)
            {

                int check = -1;
                // If several number keys go down in the same frame, the highest one is used.
                if (Input.GetKeyDown("1"))
                {
                    check = 1;
                }
                if (Input.GetKeyDown("2"))
                {
                    check = 2;
                }
                if (Input.GetKeyDown("3"))
                {
                    check = 3;
                }
                if (Input.GetKeyDown("4"))
                {
                    check = 4;
                }

                // Keys must come in the order first, second, third (3, 4, 1). A wrong key resets
                // to the start and is not counted again as a new first key, so 3, 4, 3, 4, 1 fails
                // but 3, 4, 3, 3, 4, 1 opens.
                if (!firstok)
                {
                    if (check != -1 && check != first)
                    {
                        firstok = false;
                    }
                    else if (check == first)
                    {
                        firstok = true;
                    }
                }
                else if (!secondok)
                {
                    if (check != -1 && check != second)
                    {
                        firstok = false;
                        secondok = false;
                    }
                    else if (check == second)
                    {
                        secondok = true;
                    }
                }
                else
                {
                    if (check != -1 && check != third)
                    {
                        firstok = false;
                        secondok = false;
                        thirdok = false;
                    }
                    else if (check == third)
                    {
                        thirdok = true;
                    }
                }
            }
        }
	}

    private void Check()
    {
        if (doorCheck == 1)
        {
            Instantiate(doorOpensSound, transform.position, Quaternion.identity);
            animation.wrapMode = WrapMode.Once;
            animation.Play("idle");
            doorCheck = 2;
        }

    }

    public bool OctavePresence(float soundradius)
    {
        GameObject octave = GameObject.Find("Octave");

        Vector3 d = transform.position;
        Vector3 o = octave.transform.position;
        float dist = Mathf.Sqrt((o.x - d.x) * (o.x - d.x) + (o.y - d.y) * (o.y - d.y) + (o.z - d.z) * (o.z - d.z));

        if (dist < soundradius)
        {
            return true;
        }

        return false;
    }
}

public class SoundBarrierLevel4 : MonoBehaviour {

    public GameObject doorOpensSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        GameObject darkOctave1 = GameObject.Find("DarkOctave1");
        GameObject darkOctave2 = GameObject.Find("DarkOctave2");

        // GameObject.Find returns null for destroyed or inactive objects, so the gate opens once
        // both dark octaves are gone, and only once.
        if(darkOctave1==null && darkOctave2==null){
            Destroy(GameObject.Find("SoundTriggerDemonGate"));
            Destroy(GameObject.Find("ExploitBlockerRemovable"));
            gameObject.GetComponent<Animation>().Play();
            Instantiate(doorOpensSound, transform.position, Quaternion.identity);
            Destroy(this);

        }
	}
}

public class SoundPillarBehavior : MonoBehaviour
{
	
	public int key;
	public bool firstPillar;
    public bool secondPillar;
    public bool thirdPillar;
	
	public GameObject succesSound;
	public GameObject failSound;
	
	// Use this for initialization
	void Start ()
    {
	}
	
	// Update is called once per frame
	void Update ()
    {
            if (OctavePresence(25.0f))//sqrt(X*X+Y*Y+Z*Z)
            {
				if (Input.GetKeyDown("1"))
				{
					// A wrong key only plays the fail sound; it does not undo this pillar's state.
					if(key == 1){
						RightButtonClicked();	
						}
					else{
						Instantiate(failSound, transform.position, Quaternion.identity);
					}
				}
				if (Input.GetKeyDown("2"))
				{
					if(key == 2){
						RightButtonClicked();	
					}
					else{
						Instantiate(failSound, transform.position, Quaternion.identity);
					}
        	    }
				if (Input.GetKeyDown("3"))
				{
					if(key == 3){
						RightButtonClicked();	
					}
					else{
						Instantiate(failSound, transform.position, Quaternion.identity);
					}
				}
				if (Input.GetKeyDown("4"))
				{
					if(key == 4){
						RightButtonClicked();	
					}
					else{
						Instantiate(failSound, transform.position, Quaternion.identity);
					}
        	    }   

			}
		
		// The pillar's sound is silenced while the success animation plays and resumes during
		// idle.
		if(animation.IsPlaying("succes"))
		{
			audio.Stop();
		}
        else if(animation.IsPlaying("idle") && !audio.isPlaying){
            audio.Play();
        }
	}
	
	private void RightButtonClicked()
	{
		animation.Play("succes");
		Instantiate(succesSound, transform.position, Quaternion.identity);
		animation.PlayQueued("idle");
		//Play light animation and sound
		if(firstPillar)
			firstPillar = false;
		if(secondPillar)
			secondPillar = false;
		if(thirdPillar)
			thirdPillar = false;
		
	}

    public bool OctavePresence(float soundradius)
    {
		GameObject octave = GameObject.Find("Octave");
		
		Vector3 d = transform.position;
		Vector3 o = octave.transform.position;
		float dist = Mathf.Sqrt((o.x-d.x)*(o.x-d.x)+(o.y-d.y)*(o.y-d.y)+(o.z-d.z)*(o.z-d.z));

        if(dist<soundradius)
        {
            return true;
        }
		
        return false;
	}
}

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
			 	// A click restores normal speed only when no end-of-level note was picked.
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
		
		// The dissonance picture pops up once, on the first Level_2 frame.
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
			// The picture is 3/7 of the screen wide and centred, a quarter high, its top a third
			// down: at 1400x1050 it is 600x262 at (400, 350).
			GUI.DrawTexture(new Rect(Screen.width/2 - Screen.width*3/7/2,Screen.height/3,Screen.width*3/7,Screen.height/4),currentTexture);
		}
	}
	
	public void Tutpop(Texture t){
		currentTexture = t;
		tutorialRunning = true;
		Time.timeScale = 0;
	}
}

public class WaterMoveUp : MonoBehaviour {
	public float movespeed;
	public float distance;
	private float starty;
	private bool activated;
	// Use this for initialization
	void Start () {
		activated = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(activated)
		{
			// The water rises movespeed units per second until it is distance above its height at
			// activation; the last step may overshoot slightly.
			if(starty+distance > transform.position.y)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y+Time.deltaTime*movespeed, transform.position.z);
			}else{
				//Finished moving
			}
			
		}
	
	}
	
	public void ActivateWater()
	{
		// Calling again takes the current height as the new start, raising the water another
		// distance.
		starty = transform.position.y;
		activated = true;
		
	}
}

public class AbsorbSeeker : MonoBehaviour {

	public float travelspeed;
	private GameObject octave;

	public float rangetoterminate;

	void Start () {
		octave = GameObject.Find("Octave");
		if(octave == null)
		{
			Debug.LogError("Absorbseeker couldn't find Octave!");	
		}
	}
	
	void Update () {
		//Look for Octave to include it
		Vector3 toOctave = octave.transform.position - transform.position;
		// Each orb grants one NewFloatSpell when it comes within rangetoterminate of Octave.
		if(toOctave.magnitude < rangetoterminate)
		{
			//Transfer it's new value and destroy
			OctaveStatus status = octave.GetComponent<OctaveStatus>();
			status.NewFloatSpell();
			
			Destroy(gameObject);


		}

		// Normalising keeps the speed at travelspeed units per second whatever the distance.
		toOctave.Normalize();
		//Pathfind Absorbseeker to the Octave
		transform.Translate(toOctave*travelspeed*Time.deltaTime,Space.World);
	}
}
