/*
 * Moves a CharacterController from an on-screen joystick: joystick position gives walking motion
 * and its rotation turns the character. Start must find the MobileJoysticks object before Update
 * reads it. Each frame the motion is scaled, given gravity and moved, and static onCharacterIdle
 * subscribers hear when input starts and stops.
 */
using UnityEngine;
public class SimpleMobileControls : MonoBehaviour
{
	public MobileJoystick moveTouchPad;
	public GameObject Jojstic;
	public Transform cameraPivot;
	public GameObject thisTransform;
	private CharacterController character;
	private Vector3 cameraVelocity;
	private Vector3 velocity;
	public float forwardSpeed = 10.0f;
	public float backwardSpeed = 10.0f;
	public float sidestepSpeed = 10.0f;
	public float RotationSpeed = 10.0f;

	private Vector3 moveDirection = Vector3.zero;
	private float gravity = 20.0f;

	private float inAirMultiplier = 0.25f;
	private Vector2 rotationSpeed = new Vector2 (85.0f, 33.0f);
	public delegate void SimpleMobileControlsHandler(bool idle);
	public static event SimpleMobileControlsHandler onCharacterIdle;
	private float lastInputReceived;
	private float idleTime = 1.0f; 																	// in seconds
	private bool idle = true;

	void Start() {
		Jojstic = GameObject.Find("MobileJoysticks");
		thisTransform = GameObject.FindGameObjectWithTag("Player");
		moveTouchPad = Jojstic.GetComponent<MobileJoystick>();

		character = GetComponent<CharacterController>();
	}

	void Update () {
		// Joystick x/y map to local sideways/forward, flattened to the ground plane and
		// normalized, so only direction survives here.
		Vector3 movement = transform.TransformDirection( moveTouchPad.position.x, 0.0f, moveTouchPad.position.y);
		movement.y = 0.0f;
		movement.Normalize();

		Vector2 input = new Vector2( Mathf.Abs( moveTouchPad.position.x ), Mathf.Abs( moveTouchPad.position.y ) );

		// The dominant axis picks the speed; e.g. position (0.3, -0.8) is mostly backward, so
		// length becomes 10 × 0.8 = 8.
		if (input.y > input.x)
		{
			if(moveTouchPad.position.y > 0.0f) {
				movement *= forwardSpeed * input.y;
			}
			else{
				movement *= backwardSpeed * input.y;
			}
		}
		else {
			movement *= sidestepSpeed * input.x;
		}

		// In the air, horizontal control drops to a quarter and downward velocity builds up.
		if (!character.isGrounded) {
			velocity.y += Physics.gravity.y * Time.deltaTime;
			movement.x *= inAirMultiplier;
			movement.z *= inAirMultiplier;
		}

		movement += velocity;
		movement += Physics.gravity;
		// Scaling once here turns all the speeds and gravity into this frame's displacement.
		movement *= Time.deltaTime;

		character.Move(movement);

		if (character.isGrounded) {
			velocity = Vector3.zero; // Basically to reset vertical velocity. Script doesn't work without this.
		}

		// Character Rotation
		if( character.isGrounded ) {
			transform.Rotate(0.0f, moveTouchPad.rotation.x * RotationSpeed, 0.0f, Space.World);
		}

		// Any joystick input restarts the idle timer.
		if (moveTouchPad.position.sqrMagnitude > 0.0f || moveTouchPad.rotation.sqrMagnitude > 0.0f) {
			lastInputReceived = Time.time;

			if (idle) {
				idle = false;
				if (onCharacterIdle != null) {
					onCharacterIdle( idle );
				}
			}
		}

		// Fires the idle event once after a second without input; the idle flag stops repeats.
		if(Time.time > lastInputReceived + idleTime)
		if (!idle) {
			idle = true;
			if (onCharacterIdle != null) {
				onCharacterIdle( idle );
			}
		}
	}
}
