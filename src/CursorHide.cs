using UnityEngine;

public class CursorHide : MonoBehaviour
{
	public Texture2D cursor;

	// Use this for initialization
	void Start ()
	{
		
	}
	
	// Update is called once per frame
	void Update ()
	{
		// Set every frame so hiding and locking hold while enabled.
		Screen.showCursor = false;
		Screen.lockCursor = true;
	}
	
	void OnGUI ()
	{
		// The 32 px crosshair is centred by offsetting half its size.
		GUI.Label(new Rect(Screen.width / 2 - 16, Screen.height / 2 - 16, 32, 32), cursor);
	}
}
