/*
 * Drives two virtual on-screen sticks, a movement stick on the left half of the screen and a
 * rotation stick on the right, and publishes how far each is pushed in the public position and
 * rotation vectors. Each frame Update reads touches on iPhone and Android players, or the Fire1
 * button and mouse position elsewhere. A press inside a starting area anchors that stick's
 * background and knob at the press point. Once the press is held past tapTolerance the stick fades
 * in, and after the fade delay the knob follows the pointer. The knob stays within max of the
 * anchor, and a release zeroes the output and fades the stick out.
 */
using UnityEngine;
using System;
using PRIDALIN;

public class MobileJoystick : MonoBehaviour
{
	
	public GameObject movementbg;
	public GameObject movementjoystick;
	public GameObject rotationbg;
	public GameObject rotationjoystick;
	
	
	/// <summary>
	/// Tint of a visible stick, set in Start to mid gray at quarter opacity; hiding fades to
	/// Color.clear instead.
	/// </summary>
	private Color activeColor;
	
	/// <summary>
	/// Pixel rectangles where a press may start each stick, computed once in Start from the screen
	/// size. On a 1280x720 screen the movement area spans x 50..590 and the rotation area x
	/// 690..1230, both y 50..670, so the two never overlap.
	/// </summary>
	private Rect validMovementStartingArea;
	private Rect validRotationStartingArea;
	
	/// <summary>
	/// Length of each fade in seconds, and also the Invoke delay before the showing flags change.
	/// </summary>
	private float colorTweenTime = 0.125f;
	/// <summary>
	/// A press must be held longer than this many seconds before its stick appears or moves.
	/// </summary>
	private float tapTolerance = 0.01f;
	
	private float touchedMovementFingerDownAt;
	private float touchedRotationFingerDownAt;
	
	/// <summary>
	/// Farthest the knob may sit from its anchor in normalized screen units (0..1 per axis); with
	/// the times-10 scaling, each output tops out at length 1.
	/// </summary>
	private float max = 0.1f;
	
	/// <summary>
	/// Mouse-path flags naming the stick the current press began on; a press in one area clears the
	/// other flag.
	/// </summary>
	private bool validMovementClick;
	private bool validRotationClick;
	private bool movementStickShowing;
	private bool rotationStickShowing;
	
	/// <summary>
	/// Finger that owns each stick on the touch path, or -1 when the stick is free, so only one
	/// finger drives each stick.
	/// </summary>
	private int movementFingerId = -1;
	private int rotationFingerId = -1;
	
	/// <summary>
	/// Stick outputs for other scripts; they are zero while a stick is released or freshly
	/// anchored.
	/// </summary>
	public Vector2 position;
	public Vector2 rotation;
	
	void Start ()
	{
		activeColor = new Color(0.5f , 0.5f , 0.5f , 0.25f);
		//Add 50 px padding to the starting rects.
		validMovementStartingArea = new Rect(50,50 , Screen.width / 2  - 100 , Screen.height - 100); 
		validRotationStartingArea = new Rect(Screen.width / 2 +50 , 50 , Screen.width / 2 - 100  , Screen.height - 100);
	}
	
	void Update ()
	{
		if (Application.platform == RuntimePlatform.IPhonePlayer ||
		    Application.platform == RuntimePlatform.Android) {
			// With no touches at all, fade both sticks out.
			if (InputX.touchCount == 0) {
				HideMovementJoystick ();
				HideRotationJoystick ();
			}
			
			foreach (Touch touch in InputX.touches) {
				
				// A lifted finger frees its stick before the owner checks below, so a released
				// finger no longer matches either owner.
				if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled) {
					if (movementFingerId == touch.fingerId) {
						movementFingerId = -1;
						position = Vector2.zero;
						HideMovementJoystick ();
					}
					
					if (rotationFingerId == touch.fingerId) {
						rotationFingerId = -1;
						rotation = Vector2.zero;
						HideRotationJoystick ();	
					}
					
				}
				
				// The owning finger first fades the stick in, and moves the knob only after the
				// showing flag is set colorTweenTime later.
				if (movementFingerId == touch.fingerId && Time.time > touchedMovementFingerDownAt + tapTolerance) {
					if (movementStickShowing) {
						UpdateMovement (touch.position);
					} else {
						ShowMovementJoystick ();
					}
				}
				
				if (rotationFingerId == touch.fingerId && Time.time > touchedRotationFingerDownAt + tapTolerance) {
					if (rotationStickShowing) {
						UpdateRotation (touch.position);
					} else {
						ShowRotationJoystick ();
					}
				}
				
				// A new touch claims each free stick whose area contains it; ownership checks
				// above already ran this frame, so tracking starts on the next frame.
				if (touch.phase == TouchPhase.Began) {
					
					
					if (movementFingerId == -1 && validMovementStartingArea.Contains (touch.position)) {
						SetMovementAnchor (touch.position);
						touchedMovementFingerDownAt = Time.time;
						movementFingerId = touch.fingerId;
					}
					
					if (rotationFingerId == -1 && validRotationStartingArea.Contains (touch.position)) {
						SetRotationAnchor (touch.position);
						touchedRotationFingerDownAt = Time.time;
						rotationFingerId = touch.fingerId;
					}
				}
			}
		} else {
			
			// The rotation check runs second, so a press inside the rotation area ends with only
			// validRotationClick set.
			if (Input.GetButtonDown ("Fire1")) {
				if (validMovementStartingArea.Contains (InputX.mousePosition)) {
					validMovementClick = true;
					validRotationClick = false;
					SetMovementAnchor (InputX.mousePosition);
					touchedMovementFingerDownAt = Time.time;
				} else {
					validMovementClick = false;
				}
				if (validRotationStartingArea.Contains (InputX.mousePosition)) {
					validRotationClick = true;
					validMovementClick = false;
					SetRotationAnchor (InputX.mousePosition);
					touchedRotationFingerDownAt = Time.time;
				} else {
					validRotationClick = false;
				}
			}
			
			if (Input.GetButton ("Fire1")) {
				if (validMovementClick && Time.time > touchedMovementFingerDownAt + tapTolerance) {
					if (movementStickShowing) {
						UpdateMovement (InputX.mousePosition);
					} else {
						ShowMovementJoystick ();
					}
				}
				
				if (validRotationClick && Time.time > touchedRotationFingerDownAt + tapTolerance) {
					if (rotationStickShowing) {
						UpdateRotation (InputX.mousePosition);
					} else {
						ShowRotationJoystick ();
					}
				}
			}
			// Releasing the button zeroes both outputs and fades both sticks regardless of which
			// one was used.
			if (Input.GetButtonUp ("Fire1")) {
				rotation = Vector2.zero;
				position = Vector2.zero;
				HideMovementJoystick ();
				HideRotationJoystick ();
			}
		}
	}
	
	/// <summary>
	/// Pixel position becomes normalized, is clamped to the anchor, and the offset times 10 is the
	/// output; anchor (0.5, 0.5) with pointer at (0.55, 0.5) gives rotation (0.5, 0), and a pointer
	/// at 0.7 is clamped to 0.6, giving (1, 0).
	/// </summary>
	private void UpdateRotation (Vector3 newRot)
	{
		rotationjoystick.transform.position = new Vector3 (newRot.x / Screen.width, newRot.y / Screen.height, 0);
		rotationjoystick.transform.position = LimitJoystickPosition (rotationbg.transform.position, rotationjoystick.transform.position);
		rotation = (Vector2)(rotationjoystick.transform.position - rotationbg.transform.position) * 10;
	}
	
	private void UpdateMovement (Vector3 newPos)
	{	
		movementjoystick.transform.position = new Vector3 (newPos.x / Screen.width, newPos.y / Screen.height, 0);
		movementjoystick.transform.position = LimitJoystickPosition (movementbg.transform.position, movementjoystick.transform.position);
		position = (Vector2)(movementjoystick.transform.position - movementbg.transform.position) * 10;
	}
	
	/// <summary>
	/// A point farther than max is pulled back along the same direction to exactly max; anchor
	/// (0.2, 0.3) with point (0.5, 0.7) is 0.5 away, so the direction (0.6, 0.8) yields (0.26,
	/// 0.38).
	/// </summary>
	private Vector3 LimitJoystickPosition (Vector3 anchor, Vector3 downPosition)
	{
		if (Vector3.Distance (anchor, downPosition) > max) {
			Vector3 positionOffset = downPosition - anchor;
			positionOffset.Normalize ();
			return positionOffset * max + anchor;
		}
		return downPosition;
	}
	
	
	
	public void Disable ()
	{
	}
	
	/// <summary>
	/// Background and knob both move to the press point, so the offset and the output start at
	/// zero.
	/// </summary>
	private void SetRotationAnchor (Vector3 newRot)
	{
		Transform rotationAnchor = rotationbg.transform;
		Vector3 rotateAnchor = new Vector3 (newRot.x / Screen.width, newRot.y / Screen.height, 0);
		
		rotationjoystick.transform.position = rotateAnchor;
		
		rotationAnchor.position = rotateAnchor;
		rotation = Vector2.zero;
	}
	
	private void SetMovementAnchor (Vector3 newPos)
	{
		Transform movementAnchor = movementbg.transform;
		Vector3 moveAnchor = new Vector3 (newPos.x / Screen.width, newPos.y / Screen.height, 0);
		
		movementjoystick.transform.position = moveAnchor;
		
		movementAnchor.position = moveAnchor;
		position = Vector2.zero;
	}
	
	/// <summary>
	/// The showing flag changes only through the delayed Invoke, so movement updates wait for the
	/// fade to finish.
	/// </summary>
	private void ShowMovementJoystick ()
	{
		iTween.ColorTo (movementjoystick, activeColor, colorTweenTime);
		iTween.ColorTo (movementbg, activeColor, colorTweenTime);
		Invoke ("SetMovementStickShowing", colorTweenTime);
	}
	
	private void HideMovementJoystick ()
	{
		iTween.ColorTo (movementjoystick, Color.clear, colorTweenTime);
		iTween.ColorTo (movementbg, Color.clear, colorTweenTime);
		Invoke ("SetMovementStickHidden", colorTweenTime);
	}
	
	private void ShowRotationJoystick ()
	{
		iTween.ColorTo (rotationjoystick, activeColor, colorTweenTime);
		iTween.ColorTo (rotationbg, activeColor, colorTweenTime);
		Invoke ("SetRotationStickShowing", colorTweenTime);
	}
	
	private void HideRotationJoystick ()
	{
		iTween.ColorTo (rotationjoystick, Color.clear, colorTweenTime);
		iTween.ColorTo (rotationbg, Color.clear, colorTweenTime);
		Invoke ("SetRotationStickHidden", colorTweenTime);
	}
	
	private void SetMovementStickShowing ()
	{
		movementStickShowing = true;
	}
	
	private void SetMovementStickHidden ()
	{
		movementStickShowing = false;
	}
	
	private void SetRotationStickShowing ()
	{
		rotationStickShowing = true;
	}
	
	private void SetRotationStickHidden ()
	{
		rotationStickShowing = false;
	}
}
