/*
 * Plays background tracks through the single AudioSource on this object. Start picks a track from
 * the name of the loaded scene, and other scripts later call PlaySound with a key such as "chase"
 * to switch tracks. Each clip has its own volume field, which is applied whenever that clip is
 * selected.
 */
using UnityEngine;



public class BackgroundMusicManager : MonoBehaviour
{



	public AudioClip level1background;
	public float level1backgroundvolume;

	public AudioClip level2background;
	public float level2backgroundvolume;

	public AudioClip boredguest;
	public float boredguestvolume;

	public AudioClip level3background;
	public float level3backgroundvolume;

	public AudioClip level3bossclock;
	public float level3bossclockvolume;


	public AudioClip level4background;
	public float level4backgroundvolume;

	public AudioClip chasesound;
	public float chasesoundvolume;

	public AudioClip victory;
	public float victoryvolume;




	/// <summary>
	/// Set in Start, and PlaySound uses it, so PlaySound depends on Start having already run on
	/// this object.
	/// </summary>
	AudioSource audio;







	// Use this for initialization
	void Start ()
	{
		audio = GetComponent<AudioSource>();


		// Scenes other than these four start with no music, because no case matches and PlaySound
		// is never called.
		switch(Application.loadedLevelName)
		{
			case "Level_1": PlaySound("level1"); break;
			case "Level_2": PlaySound("level2"); break;
			case "Level_3": PlaySound("level3"); break;
			case "Level_4": PlaySound("level4"); break;


		}

	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}




	public void PlaySound(string songname)
	{

		audio.Stop();

		// A key that matches no case leaves the clip and volume unchanged, so Play restarts the
		// previous track. "chase" and "level4chase" select the same clip and volume.
		switch(songname)
		{
			case "level1": audio.clip = level1background; audio.volume = level1backgroundvolume; break;
			case "chase": audio.clip = chasesound; audio.volume = chasesoundvolume; break; 
			case "level2": audio.clip = level2background; audio.volume = level2backgroundvolume; break;
			case "level3": audio.clip = level3background; audio.volume = level3backgroundvolume; break;
			case "levelbossclock": audio.clip = level3bossclock; audio.volume = level3bossclockvolume; break;
			case "level4": audio.clip = level4background; audio.volume = level4backgroundvolume; break;
			case "level4chase": audio.clip = chasesound; audio.volume = chasesoundvolume; break;
			case "victory": audio.clip = victory; audio.volume = victoryvolume; break; 
			case "boredguest": audio.clip = boredguest; audio.volume = boredguestvolume; break; 

		}

		audio.Play();

	
	}

}
