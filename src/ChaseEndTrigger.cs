using UnityEngine;

public class ChaseEndTrigger : MonoBehaviour
{
	public GameObject picture1;

	// Use this for initialization
	void Start ()
	{
	
	}
	

	void OnTriggerEnter(Collider other)
	{
		if(other.name.Equals("Octave"))
		{
			// Stops the countdown so ChaseManager.Update no longer deals the fatal damage, then
			// fades picture1 in with no delay.
			GameObject.Find("ChaseManager").GetComponent<ChaseManager>().EndChase();
			picture1.GetComponent<PictureFade>().BeginFadingInSeconds(0f);
			Destroy(gameObject);
		}
	}

	//rendering red exclamation mark noting presence of Trigger for debugging - can be toggled to show all effect


	void OnDrawGizmos() {
		Gizmos.DrawIcon (transform.position, "exclamationmark2.png");
	}

}
