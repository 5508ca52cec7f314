using UnityEngine;

public class Creditcursor : MonoBehaviour {

	//allows cursor to exist during credits.
	// Use this for initialization
	void Start () {
		// Unlocks and shows the cursor, which gameplay leaves locked, so the credits screen can be
		// clicked.
		Screen.showCursor = true;
		Screen.lockCursor = false;
	}
}
