/*
 * Keeps this camera above the player at a fixed height, following only x and z, and each frame
 * copies the player's rotation onto the FOVGUI transform.
 */
using UnityEngine;

public class RadarCamera : MonoBehaviour {
	
	public Transform player;
	
	public Transform FOVGUI;	
	private Quaternion forwardDirection; 
	
	
	void Update () {
		forwardDirection = player.transform.rotation;
		//for camera to follow player
		transform.position = new Vector3(player.position.x, transform.position.y , player.position.z);
		
		FOVGUI.transform.rotation = new Quaternion( forwardDirection.x, forwardDirection.y, forwardDirection.z , forwardDirection.w);
	}
}
