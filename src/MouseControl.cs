/*
 * Turns mouse movement into rotation: yaw and pitch together, yaw alone, or pitch alone, where the
 * object also slides vertically with pitch. Pitch builds up in rotationY and is clamped. Pressing
 * R toggles inverted pitch for the pitch-only mode. Start records the starting local height and
 * pitch that the pitch-only mode offsets from.
 */
using UnityEngine;

public class MouseControl : MonoBehaviour {

	public enum RotationAxes { MouseXAndY = 0, MouseX = 1, MouseY = 2 }
	public RotationAxes axes = RotationAxes.MouseXAndY;
	public float sensitivityX = 15F;
	public float sensitivityY = 15F;
	private float beginningy;
	private float beginningrotx;
	
	public float minimumX = -360F;
	public float maximumX = 360F;
	
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float horizontalslideY = 1f;
	public bool inversey;
	private float rotationY = 0F;
	
	void Update ()
	{
		if (axes == RotationAxes.MouseXAndY)
		{
			float rotationX = transform.localEulerAngles.y + Input.GetAxis("Mouse X") * sensitivityX;
			
			// Pitch is added up here and clamped instead of being read back from localEulerAngles,
			// which would wrap into 0 to 360.
			rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
			rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
			
			transform.localEulerAngles = new Vector3(-rotationY, rotationX, 0);
			
			
		}
		else if (axes == RotationAxes.MouseX)
		{
			transform.Rotate(0, Input.GetAxis("Mouse X") * sensitivityX, 0);
		}
		else
		{
			if (inversey == false){
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				float denom = maximumY - minimumY;
				// ratio maps the clamped pitch to 0 to 1. With the defaults -60 and 60, rotationY
				// 30 gives 0.75, flipped to 0.25, so the object sits 0.25 of horizontalslideY
				// above its starting height.
				float ratio = (rotationY - minimumY) / denom;
				ratio = 1 - ratio;
				transform.localEulerAngles = new Vector3(beginningrotx - rotationY, 
				                                         transform.localEulerAngles.y,0);
				transform.localPosition = new Vector3(transform.localPosition.x,
				                                      beginningy + (ratio * horizontalslideY),
				                                      transform.localPosition.z);
			}
			else{
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
				float denom = maximumY - minimumY;
				// Inverted mode skips the 1 - ratio flip and adds pitch instead of subtracting it,
				// so both the tilt and the slide are mirrored.
				float ratio = (rotationY - minimumY) / denom;
				transform.localEulerAngles = new Vector3(rotationY + beginningrotx, 
				                                         transform.localEulerAngles.y,0);
				transform.localPosition = new Vector3(transform.localPosition.x,
				                                      beginningy + (ratio * horizontalslideY),
				                                      transform.localPosition.z);
			}
		}
		if (Input.GetKeyDown(KeyCode.R)){
			if (inversey == false){
				inversey = true;
			}
			else{
				inversey = false;
			}
		}
	}
	
	void Start ()
	{
		// Make the rigid body not change rotation
		if (GetComponent<Rigidbody>())
			GetComponent<Rigidbody>().freezeRotation = true;
		beginningy = transform.localPosition.y;
		beginningrotx = transform.rotation.eulerAngles.x;
	}
}
