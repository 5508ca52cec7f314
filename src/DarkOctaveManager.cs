using UnityEngine;

public class DarkOctaveManager : MonoBehaviour {

	bool darkoctave1alive;
	bool darkoctave2alive;

	//Persistent Game Object - following Octave's parent design - that determines
	//which of two dark octaves are alive
	//Uses method of destroying wrongly duplicated versions

	//Works only for static children

	// Use this for initialization

	void Awake()
	{
		// Relies on the DarkOctaveManager tag. On a scene reload the fresh copy finds the
		// persistent one here; at most two tagged objects are expected.
		GameObject[] managers = GameObject.FindGameObjectsWithTag("DarkOctaveManager");

		if(managers.Length>1)
		{
			// The instance that is not this one is the persistent one. It reapplies the saved
			// deaths to the newly loaded scene before this duplicate is removed.
			if(managers[0].GetComponent<DarkOctaveManager>().Equals(this))
			{
				managers[1].GetComponent<DarkOctaveManager>().LoadOctavesFromEarlier();
			}
			else
			{
				managers[0].GetComponent<DarkOctaveManager>().LoadOctavesFromEarlier();
			}
			
			Destroy(this.gameObject);
			// Destroy takes effect only at the end of the frame, so the new name lets Start
			// recognise this object as the duplicate.
			this.gameObject.name = "DestroyingObject";
		}
		else
		{
			// First instance: both dark octaves start alive, and the object survives scene loads.
			darkoctave1alive = true;
			darkoctave2alive = true;

			DontDestroyOnLoad(this.gameObject); 
			DontDestroyOnLoad(this);
		}
	}

	void Start () {
		if(!this.gameObject.name.Equals("DestroyingObject"))
		{

		}
	}
	
	// Update is called once per frame
	void Update () {
	
	}


	//when load from checkpoint, destroys dark octave depending according to progress manager
	//checkpoints are taken after dark octaves are destroyed in progress manager (Progress Manager should exist before Dark Octave Manager)

	public void LoadOctavesFromEarlier()
	{
		Debug.Log("Loading Octaves with "+darkoctave1alive+" and "+darkoctave2alive);
		//Destroy Octave1 if inactive since last update by progress manager
		if(!darkoctave1alive)
		{

			GameObject g = GameObject.Find("DarkOctave1");
			if(g != null)
			{
				Destroy(g);
			}
		}
		
		//Destroy Octave 2 if inactive since last update by progress manager
		
		if(!darkoctave2alive)
		{
			
			GameObject g = GameObject.Find("DarkOctave2");
			if(g != null)
			{
				Destroy(g);
			}
		}
	}

	//Saves octaves for death and progress purposes - when octaves are destroyed, they
	//are removed from the active scene
	public void SaveOctaves()
	{
		GameObject g1 = GameObject.Find("DarkOctave1");
		GameObject g2 = GameObject.Find("DarkOctave2");

		if(g1 != null)
		{
			darkoctave1alive = true;
		}
		else
		{
			darkoctave1alive = false;
		}

		if(g2 != null)
		{
			darkoctave2alive = true;
		}
		else
		{
			darkoctave2alive = false;
		}

	}
}
