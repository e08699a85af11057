/*
 * Rotates the object each frame by the reverse of the mouse movement since the last frame,
 * horizontal movement about X and vertical about Z.
 */
using System;
using UnityEngine;

[System.Serializable]
public class sword_motion : MonoBehaviour
{
	private Vector3 previousPos;

	private Vector3 mousePos;

	private Vector3 difference;

	public virtual void Update()
	{
		difference = previousPos - Input.mousePosition;
		transform.Rotate(difference.x, 0, difference.y);
		previousPos = Input.mousePosition;
	}
	
}
