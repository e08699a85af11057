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

	/// <summary>
	/// The pad is found by the object name MobileJoysticks. Update needs it present, or
	/// moveTouchPad is null.
	/// </summary>
	void Start() {
		Jojstic = GameObject.Find("MobileJoysticks");
		thisTransform = GameObject.FindGameObjectWithTag("Player");
		moveTouchPad = Jojstic.GetComponent<MobileJoystick>();

		var temp = GetComponent (typeof(CharacterController) );
		character = temp as CharacterController;
	}

	void Update () {
		// Stick x maps to local sideways and stick y to local forward. Y is flattened and the
		// result normalised, so only the scaling below sets speed.
		Vector3 temp = transform.TransformDirection( moveTouchPad.position.x, 0.0f, moveTouchPad.position.y);
		temp.y = 0.0f;
		temp.Normalize();

		Vector2 input = new Vector2( Mathf.Abs( moveTouchPad.position.x ), Mathf.Abs( moveTouchPad.position.y ) );

		// The dominant axis picks the speed. For example, position (0.3, -0.8) gives backwardSpeed
		// times 0.8.
		if (input.y > input.x)
		{
			if(moveTouchPad.position.y > 0.0f) {
				temp *= forwardSpeed * input.y;
			}
			else{
				temp *= backwardSpeed * input.y;
			}
		}
		else {
			temp *= sidestepSpeed * input.x;
		}

		// In the air, gravity builds up in velocity and horizontal motion drops to a quarter.
		if (!character.isGrounded) {
			velocity.y += Physics.gravity.y * Time.deltaTime;
			temp.x *= inAirMultiplier;
			temp.z *= inAirMultiplier;
		}

		// Everything is summed before scaling by deltaTime, so Move gets a per-frame displacement.
		temp += velocity;
		temp += Physics.gravity;
		temp *= Time.deltaTime;

		character.Move(temp);

		if (character.isGrounded) {
			velocity = Vector3.zero; // Basically to reset vertical velocity. Script doesn't work without this.
		}

		// Character Rotation
		if( character.isGrounded ) {
			Vector2 temp2 = Vector2.zero;
			temp2 = moveTouchPad.rotation;

			transform.Rotate(0.0f, temp2.x * RotationSpeed, 0.0f, Space.World);
		}

		// The event fires only when the idle state changes.
		if (moveTouchPad.position.sqrMagnitude > 0.0f || moveTouchPad.rotation.sqrMagnitude > 0.0f) {
			lastInputReceived = Time.time;

			if (idle) {
				idle = false;
				if (onCharacterIdle != null) {
					onCharacterIdle( idle );
				}
			}
		}

		// True after idleTime (1 s) with no stick input.
		if(Time.time > lastInputReceived + idleTime)
		if (!idle) {
			idle = true;
			if (onCharacterIdle != null) {
				onCharacterIdle( idle );
			}
		}
	}
}
