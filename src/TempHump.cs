/*
 * Moves a CharacterController with the Horizontal and Vertical axes and lets it jump and fall
 * under gravity. Input is read only while grounded, so in the air the last horizontal velocity
 * carries on.
 */
using System;
using UnityEngine;

[Serializable]
public class TempHump : MonoBehaviour
{
    public float speed;
    public float jumpSpeed;
    public float gravity;

    private Vector3 moveDirection;

    public TempHump()
    {
        speed = 6f;
        jumpSpeed = 8f;
        gravity = 20f;
        moveDirection = Vector3.zero;
    }

    public virtual void Update()
    {
        // The controller is looked up again in every frame.
        var controller = GetComponent<CharacterController>();
        if (controller.isGrounded)
        {
            moveDirection = new Vector3(Input.GetAxis("Horizontal"), 0, Input.GetAxis("Vertical"));
            // This turns the input from local into world space, so pushing forward follows the way
            // the object faces.
            moveDirection = transform.TransformDirection(moveDirection);
            moveDirection *= speed;
            if (Input.GetButton("Jump"))
            {
                // Take jumpSpeed 8 and gravity 20: the rise stops after 8/20 = 0.4 s, near
                // 8²/(2·20) = 1.6 units up.
                moveDirection.y = jumpSpeed;
            }
        }
        // Gravity is applied in the air and on the ground alike. While grounded it keeps a small
        // downward pull.
        moveDirection.y -= gravity*Time.deltaTime;
        controller.Move(moveDirection*Time.deltaTime);
    }

    public void Main()
    {
    }
}
