/*
 * Opens the level 4 gate once no objects named DarkOctave1 or DarkOctave2 remain. It destroys the
 * gate trigger and the removable blocker, plays the animation and door sound, then removes itself
 * so this happens only once.
 */
using UnityEngine;

public class SoundBarrierLevel4 : MonoBehaviour {

    public GameObject doorOpensSound;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

        GameObject darkOctave1 = GameObject.Find("DarkOctave1");
        GameObject darkOctave2 = GameObject.Find("DarkOctave2");

        if(darkOctave1==null && darkOctave2==null){
            Destroy(GameObject.Find("SoundTriggerDemonGate"));
            Destroy(GameObject.Find("ExploitBlockerRemovable"));
            gameObject.GetComponent<Animation>().Play();
            Instantiate(doorOpensSound, transform.position, Quaternion.identity);
            Destroy(this);

        }
	}
}
