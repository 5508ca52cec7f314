using UnityEngine;


//Code for puzzle in level 3 - collider triggers on a piano keyboard are activated in a fixed order,
//This script called Keyman, serves to double check that Octave follows the corrplete guide to playing the song and will serve to reset progress
//If the music is played in the wrong order
public class Keyman : MonoBehaviour {
	/// <summary>
	/// Flags for accepted keys; KeyboardBehavior sets them in the order c, e, d, f.
	/// </summary>
	public bool kC;
	public bool kD;
	public bool kE;
	public bool kF;
	public bool kG;

	//Method resets the keyboard notes in the event the player fails to reset puzzle
	//Sets the sparkles on the key triggers to false

	public void resetPuzzle()
	{
		kC = false;
		kD = false;
		kE = false;
		kF = false;
		kG = false;

		// Needs objects named KeyboardKeyC to KeyboardKeyG, each with a KeyboardBehavior; if any
		// is missing, Find returns null and this throws.
		GameObject.Find("KeyboardKeyC").GetComponent<KeyboardBehavior>().removeSparkly();
		GameObject.Find("KeyboardKeyD").GetComponent<KeyboardBehavior>().removeSparkly();
		GameObject.Find("KeyboardKeyE").GetComponent<KeyboardBehavior>().removeSparkly();
		GameObject.Find("KeyboardKeyF").GetComponent<KeyboardBehavior>().removeSparkly();
		GameObject.Find("KeyboardKeyG").GetComponent<KeyboardBehavior>().removeSparkly();
	}

}
