/*
 * Opens a door once Octave, within 40 units, enters the number-key sequence 3, 4, 1. Keys are only
 * read while the flags of the objects named SoundPillarPrefab1 to 3 are all false, and each pillar
 * clears its own flags when its key is pressed. When the whole sequence is in, the door collider
 * is removed, the opening sound and the idle animation play once, and the component destroys
 * itself.
 */
using UnityEngine;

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
		// The expected keys in order: 3, then 4, then 1.
		first = 3;
		second = 4;
		third = 1;
		
		firstok = false;
		secondok = false;
		thirdok = false;
        
		// Stopped here, and Check plays it once when the sequence is complete.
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
            if (firstok && secondok && thirdok)
            {
                // Check moves doorCheck from 1 to 2, so the opening plays once and the component
                // is destroyed in the same frame.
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

                // -1 means no number key this frame. If several are pressed together, the highest
                // wins because later checks overwrite earlier ones.
                int check = -1;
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

                // Only the first unfinished step is tested each frame, and a wrong key clears all
                // progress so far. Example: pressing 3, 4, then 2 resets every flag, so the next
                // attempt must start again from 3.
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
        // Plain Euclidean distance, and only a distance strictly below the radius counts as
        // present.
        float dist = Mathf.Sqrt((o.x - d.x) * (o.x - d.x) + (o.y - d.y) * (o.y - d.y) + (o.z - d.z) * (o.z - d.z));

        if (dist < soundradius)
        {
            return true;
        }

        return false;
    }
}
