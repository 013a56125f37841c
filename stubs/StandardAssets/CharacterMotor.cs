// Stand-in for the standard assets' CharacterMotor: moves its object by W/A/S/D within the speed caps, accelerating at 30 units/s².
using UnityEngine;

public class CharacterMotor : MonoBehaviour
{
	public CharacterMotorMovement movement = new CharacterMotorMovement();
	public CharacterMotorJumping jumping = new CharacterMotorJumping();

	void Update()
	{
		float side = (Input.GetKey(KeyCode.D) ? 1 : 0) - (Input.GetKey(KeyCode.A) ? 1 : 0);
		float ahead = (Input.GetKey(KeyCode.W) ? 1 : 0) - (Input.GetKey(KeyCode.S) ? 1 : 0);
		Vector3 wanted = new Vector3(side, 0, ahead).normalized;
		wanted = transform.rotation * new Vector3(wanted.x * movement.maxSidewaysSpeed, 0,
			wanted.z * (ahead > 0 ? movement.maxForwardSpeed : movement.maxBackwardsSpeed));
		Vector3 change = wanted - movement.velocity;
		float step = 30 * Time.deltaTime;
		movement.velocity = change.sqrMagnitude <= step * step ? wanted : movement.velocity + change.normalized * step;
		transform.position += movement.velocity * Time.deltaTime;
	}
}

public class CharacterMotorMovement
{
	public float maxForwardSpeed = 10, maxSidewaysSpeed = 10, maxBackwardsSpeed = 10;
	public Vector3 velocity;
}

public class CharacterMotorJumping
{
	/// <summary>The game has no jump key, so this stays false.</summary>
	public bool jumping;
}
