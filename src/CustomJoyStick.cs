/*
 * Draws an on-screen joystick with IMGUI and turns one tracked touch into JoyStickDeltaMovement
 * each frame. Start scales sizes and center from a 768-pixel reference to the screen and builds
 * the pad and knob rects in GUI coordinates. Update follows the finger that began inside the pad,
 * clamps the knob to the pad's radius, and otherwise eases it back to center; OnGUI only draws.
 */
using UnityEngine;
using PRIDALIN;

public class CustomJoyStick : MonoBehaviour {

	public Vector2 Center;
	public float SizeOfJoyStickPad = 150f;
	public float SizeOfJoyStick = 50f;
	public float RevertSpeed = 10f;
	
	[HideInInspector]
	public Rect JoyStickPad;
	Rect 	JoyStick;
	
	public Texture2D Texture_JoyStickPad;
	public Texture2D Texture_JoyStick ;
	
	public bool isLandScape;

	public bool HideAndDisableJoyStick;
	
    bool 	LastTouchDetailsExists;
    int 	LastTouchId;
	bool 	JoyStickTouched;

	public Vector2 JoyStickDeltaMovement;

	void Start()
	{
		if(isLandScape)
		{
			SizeOfJoyStick 		*= Screen.height/768f;
			SizeOfJoyStickPad 	*= Screen.height/768f;
			// Center is given with y up from the bottom of a 768-high (landscape) or 1024-high
			// (portrait) layout; flipping it gives GUI's top-down y before scaling, e.g. factor 2
			// on a 1536-wide portrait screen.
			Center.y 			=  768f - Center.y;
			Center 				*= Screen.height/768f;
		}else {
			SizeOfJoyStick 		*= Screen.width/768f;
			SizeOfJoyStickPad 	*= Screen.width/768f;
			Center.y 			=  1024f - Center.y;
			Center 				*= Screen.width/768f;
		}
		JoyStickPad = new Rect(Center.x-SizeOfJoyStickPad/2, Center.y-SizeOfJoyStickPad/2, SizeOfJoyStickPad, SizeOfJoyStickPad);
		JoyStick 	= new Rect(Center.x-SizeOfJoyStick/2, 	 Center.y-SizeOfJoyStick/2, 	SizeOfJoyStick, 	SizeOfJoyStick);
	}

	void Update()
	{
		JoyStickTouched 	 = false;
		JoyStickDeltaMovement = Vector2.zero;
		
		if(HideAndDisableJoyStick)
			return;

		foreach(Touch touch in InputX.touches)
		{
			Vector2 TouchPos = touch.position;
			// Touch y counts up from the screen bottom, while GUI rects count down from the top.
			TouchPos.y = Screen.height - TouchPos.y;

			if(LastTouchDetailsExists)
			{
				if(touch.fingerId == LastTouchId)
				{
					Vector3 CenterDir = TouchPos - JoyStickPad.center;

					JoyStick.center = JoyStickPad.center + Vector2.ClampMagnitude(CenterDir, SizeOfJoyStickPad/2);

					if(touch.phase == TouchPhase.Ended)
						LastTouchDetailsExists = false;

					JoyStickTouched = true;
				}
			}else {
				if(JoyStickPad.Contains(TouchPos))
				{
					JoyStickTouched = true;
					if(touch.phase == TouchPhase.Began)
					{
						LastTouchDetailsExists = true;
						LastTouchId = touch.fingerId;
					}
				}
			}
		}

		if(!JoyStickTouched)
		{
			JoyStick.center = Vector2.Lerp(JoyStick.center, JoyStickPad.center, Time.deltaTime * RevertSpeed); 
		}
		
		// Y is reversed so a knob above center gives a positive value, and each component stays
		// within SizeOfJoyStickPad/2.
		JoyStickDeltaMovement = new Vector2(JoyStick.center.x - JoyStickPad.center.x, JoyStickPad.center.y - JoyStick.center.y);
	}

	void OnGUI()
	{
		if(Event.current.type.Equals(EventType.Repaint) && !(HideAndDisableJoyStick))
		{
			GUI.DrawTexture(JoyStickPad, 	Texture_JoyStickPad);
			GUI.DrawTexture(JoyStick, 		Texture_JoyStick);
		}
	}
}
