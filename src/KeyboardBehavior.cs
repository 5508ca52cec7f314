using UnityEngine;


//must be hung on five instances in the prefab: c-keys with two collision boxes on each
public class KeyboardBehavior : MonoBehaviour {

	/// <summary>
	/// One of c, d, e, f or g in lower case; any other value makes the key do nothing.
	/// </summary>
	public string thisKey;
	
	//variables in particle effect are turned off and on depending on progress the player has made
	private Keyman keyman;
	public GameObject doorOpeningSound;
	
	// Use this for initialization
	void Start () {
		// Sparkles start off; they mark which keys the current attempt has accepted.
		transform.Find("SparkleParticles").particleEmitter.emit =false;
		transform.Find("SparkleParticlesSecondary").particleEmitter.emit =false;

		keyman = GameObject.Find("Keyman").GetComponent<Keyman>();
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	//progression for puzzle in music beage order is crucial for solving the puzzle
	//triggers must be activated in the exact order
	void OnTriggerEnter(Collider other)
	{
		//must be triggered by Octave
		if(other.name.Equals("Octave"))
		{
			//sets collider off for the correct trigger and resets puzzle if off order
			if(thisKey.Equals("g"))
			{
				// The accepted order is c, e, d, f, g. g is the last key and opens the door
				// instead of setting a flag.
				if(keyman.kC && keyman.kE && keyman.kD && keyman.kF)
				{
					GameObject.Find("SoundBarrierPuzzle").animation.Play();
					Instantiate(doorOpeningSound, transform.position, Quaternion.identity);
					// Removes the collider blocking the door; the child must be named
					// DoorColliderPuzzle.
					Destroy(GameObject.Find("SoundBarrierPuzzle").transform.FindChild("DoorColliderPuzzle").gameObject);
					transform.Find("SparkleParticles").particleEmitter.emit =true;
					transform.Find("SparkleParticlesSecondary").particleEmitter.emit =true;
				}
				else
				{
				Debug.Log("Wrong Solution to Puzzle");
				keyman.resetPuzzle();
				}
				
				
			}
			
			if(thisKey.Equals("f"))
			{
				// The flag for this key must still be clear, so stepping on the same key twice
				// resets the puzzle.
				if(keyman.kC && keyman.kE && keyman.kD && !keyman.kF)
				{
					keyman.kF = true;
					transform.Find("SparkleParticles").particleEmitter.emit =true;
					transform.Find("SparkleParticlesSecondary").particleEmitter.emit =true;
				}
				else
				{
					keyman.resetPuzzle();
				}
			}
			
			if(thisKey.Equals("d"))
			{
				if(keyman.kC && keyman.kE  && !keyman.kD)
				{
					keyman.kD = true;
					transform.Find("SparkleParticles").particleEmitter.emit =true;
					transform.Find("SparkleParticlesSecondary").particleEmitter.emit =true;
				}
				else
				{
					keyman.resetPuzzle();
				}
			}
			
			if(thisKey.Equals("e"))
			{
				if( keyman.kC && !keyman.kE)
				{
					keyman.kE = true;
					transform.Find("SparkleParticles").particleEmitter.emit =true;
					transform.Find("SparkleParticlesSecondary").particleEmitter.emit =true;
				}
				else
				{
					keyman.resetPuzzle();
				}
			}

			if(thisKey.Equals("c"))
			{
				// c starts the sequence. It is accepted while no later key is set, so repeating c
				// keeps progress.
				if(!keyman.kF && !keyman.kE && !keyman.kD && !keyman.kG)
				{
					keyman.kC = true;
					transform.Find("SparkleParticles").particleEmitter.emit =true;
					transform.Find("SparkleParticlesSecondary").particleEmitter.emit =true;

				}
				else
				{
				keyman.resetPuzzle();
				}
				
				
			}
		}
		
	}
	
	//used in resetting puzzle - keyman manages which key are being turn true or false
	public void removeSparkly()
	{
		transform.Find("SparkleParticles").particleEmitter.emit =false;
		transform.Find("SparkleParticlesSecondary").particleEmitter.emit =false;
	}
}
