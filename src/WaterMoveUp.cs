using UnityEngine;

public class WaterMoveUp : MonoBehaviour {
	public float movespeed;
	public float distance;
	private float starty;
	private bool activated;
	// Use this for initialization
	void Start () {
		activated = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		if(activated)
		{
			// The water rises movespeed units per second until it is distance above its height at
			// activation; the last step may overshoot slightly.
			if(starty+distance > transform.position.y)
			{
				transform.position = new Vector3(transform.position.x, transform.position.y+Time.deltaTime*movespeed, transform.position.z);
			}else{
				//Finished moving
			}
			
		}
	
	}
	
	public void ActivateWater()
	{
		// Calling again takes the current height as the new start, raising the water another
		// distance.
		starty = transform.position.y;
		activated = true;
		
	}
}
