using UnityEngine;

	/// <summary>
	/// Snaps local yaw to one of eight 45° steps using only the signs of the input axes, not their
	/// size.
	/// </summary>
	public class TurnAround : MonoBehaviour
	{
	//Determines which direction character is pressing, then rotates towards the direction
	//Used instead of character controller to rotate sideways
	void Start()
	{}
	
	void Update()
	{
	
	float h = Input.GetAxis("Horizontal");
	float v = Input.GetAxis("Vertical");
	
	// With no input, the character faces straight ahead.
	if (h == 0 && v == 0)
		transform.localEulerAngles = Vector3.zero;
	else if (v > 0)
		{
		if (h < 0)
			transform.localEulerAngles = new Vector3(0,-45,0);
		else if (h == 0)
			transform.localEulerAngles = Vector3.zero;
		else
			transform.localEulerAngles = new Vector3(0,45,0);
		}
	else if (v == 0)
		{
		if (h < 0)
			transform.localEulerAngles = new Vector3(0,-90,0);
		else 
			transform.localEulerAngles = new Vector3(0,90,0);
		}
	else
		{
		// Backward input turns around, e.g. back-right gives 135, straight back 180.
		if (h<0)
			transform.localEulerAngles = new Vector3(0,-135,0);
		else if (h==0)
			transform.localEulerAngles = new Vector3(0,180,0);
		else
			transform.localEulerAngles = new Vector3(0,135,0);
		}
	
	}
}
