/*
 * Draws a line to target every frame and logs whether anything blocks it.
 */
using UnityEngine;

public class LineCast : MonoBehaviour {

	public Transform target;
	
	void Update () {
		Debug.DrawLine(transform.position, target.transform.position, Color.cyan);
		
		// Linecast returns true when any collider lies on the segment, including one belonging to
		// target itself.
		if (!Physics.Linecast(transform.position, target.position))
		{
			Debug.Log("Player Is Visible");
		}
		else
		{
			Debug.Log("Player Is Not Visible");
		}
		
	}
}
