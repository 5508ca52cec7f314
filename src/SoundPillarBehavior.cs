/*
 * Lights a pillar when Octave, within 25 units, presses the number key equal to key. The success
 * animation and sound play, and this pillar's three flags are cleared for SoundBarrierBehavior to
 * read. Any other number key spawns the fail sound. The pillar's audio is stopped while the
 * success animation runs and resumed while idle plays.
 */
using UnityEngine;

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
				// Pressing the right key again repeats the success, since nothing here disables
				// the pillar afterwards.
				if (Input.GetKeyDown("1"))
				{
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
		
		// audio.Play is called only when nothing is playing, so the idle sound isn't restarted
		// every frame.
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
		// Queued, so idle starts after the succes clip ends.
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
