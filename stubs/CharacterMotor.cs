// Stand-in for the engine maker's standard-asset character motor: a small working replacement
// written from its callers. While enabled it walks its object by inputMoveDirection, lets gravity
// pull it down no faster than movement.maxFallSpeed onto the first collider below it, and jumps
// jumping.baseHeight high on inputJump while standing.
using UnityEngine;

public class CharacterMotorMovement {
	public float maxFallSpeed = 20.0f;
}

public class CharacterMotorJumping {
	public float baseHeight = 1.0f;
	public bool jumping;
}

public class CharacterMotor : MonoBehaviour {
	const float walkingspeed = 6.0f;
	const float gravity = 20.0f;

	public Vector3 inputMoveDirection = Vector3.zero;
	public bool inputJump;
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();
	float fallspeed;

	void Update () {
		Vector3 position = transform.position + inputMoveDirection*walkingspeed*Time.deltaTime;
		Collider own = GetComponent<Collider>();
		float feet = own == null ? 0 : (own.size == Vector3.zero ? own.radius : own.size.y/2);
		// The ground is the nearest solid collider below the feet.
		float ground = float.MinValue;
		foreach (RaycastHit hit in Physics.RaycastAll(position, Vector3.down, 1000.0f)) {
			Collider c = hit.transform.GetComponent<Collider>();
			if (c != own && !c.isTrigger && hit.point.y <= position.y-feet+0.01f && hit.point.y > ground) {
				ground = hit.point.y;
			}
		}
		bool standing = position.y-feet <= ground+0.01f && fallspeed <= 0;
		if (standing && inputJump) {
			fallspeed = -Mathf.Sqrt(2*gravity*jumping.baseHeight);
			jumping.jumping = true;
			standing = false;
		}
		if (!standing) {
			fallspeed = Mathf.Min(fallspeed+gravity*Time.deltaTime, movement.maxFallSpeed);
			position.y -= fallspeed*Time.deltaTime;
		}
		if (position.y-feet <= ground && fallspeed >= 0) {
			position.y = ground+feet;
			fallspeed = 0;
			jumping.jumping = false;
		}
		transform.position = position;
	}
}
