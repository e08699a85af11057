using UnityEngine;

/// <summary>
/// Only holds screen-placement values set in the inspector. Start is empty, so no object is moved
/// here.
/// </summary>
public class MoveScreenCoords : MonoBehaviour {
	
	//A"Slave Object" to be positioned based on the Platform
	public GameObject[] ScreenPlacementGOs;
	//The object'sposition declared in the hierarchy
	public Vector3 OriginalEZScreenPos;
	//Record of the the start Postion on the current Platform
	public Vector3 CurrentEZScreenPos;
	//The Object's position on decleration nt Overtransforms
	public Vector3 OriginalOverTransPos;
	//Device Screen Height at game start
	public int OriginalScreenHeight;
	//The current device's screen height
	public int CurrentScreenHeight;
	//Multiplier for position to screen resolution
	public float ScaleFactor;

	// Use this for initialization
	void Start () {
	
	}
}
