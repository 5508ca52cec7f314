using UnityEngine;

public class ChestOpen : MonoBehaviour {
	public bool soundCheck;
	public bool opened;


    public GameObject chestOpenSound;
	

	//Opens chest, spawns letter and plays sound if played
	public void openUp () {
		// Only the first call plays the animation and shows Notesheet. soundCheck stays true
		// afterwards, so later calls still spawn the sound.
		if(!opened){
			transform.parent.animation.Play();
			opened = true;
			transform.Find("Notesheet").gameObject.active = true;
			soundCheck = true;
		}
		if(soundCheck){
			Instantiate (chestOpenSound, transform.position, Quaternion.identity);
		}
	}
}
