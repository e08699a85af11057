/*
 * Moves a CharacterController each physics step from the Horizontal and Vertical axes and the Jump
 * button, adding gravity. Input is only read while the previous move touched ground below.
 */
using System;
using UnityEngine;

[System.Serializable]
[RequireComponent(typeof(CharacterController))]
public class FPSWalker : MonoBehaviour
{
	public float speed = 6.0f;
	public float jumpSpeed = 8.0f;
	public float gravity = 20.0f;
	
	private Vector3 moveDirection = Vector3.zero;
	private bool grounded = false;
	 
	public virtual void FixedUpdate()
	{
		if( grounded ) 
		{
			moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
			moveDirection = transform.TransformDirection(moveDirection);
			moveDirection *= speed;
			 
			if (Input.GetButton("Jump"))
				moveDirection.y = jumpSpeed;
		}
		
		// Gravity is subtracted every step, including on the ground, so airborne vertical speed
		// drops by gravity per second.
		moveDirection.y = moveDirection.y - (gravity * Time.deltaTime);
		
		CharacterController controller = GetComponent<CharacterController>();
		
		CollisionFlags flags = controller.Move(moveDirection * Time.deltaTime);
		
		grounded = (flags & CollisionFlags.Below) != 0;
		
	}
}
