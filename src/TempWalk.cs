/*
 * Moves the object with WASD at 5 units per second by Translate in local space. Falling is done
 * separately through a CharacterController.
 */
using System;
using UnityEngine;

[Serializable]
public class TempWalk : MonoBehaviour
{
    private Vector3 ForwardDirection;
    private float gravity;
    private CharacterController charController;

    public TempWalk()
    {
        ForwardDirection = Vector3.zero;
        gravity = 9.81f;
    }

    public virtual void Update()
    {
        // S moves along local +z and W along −z; D moves along −x and A along +x.
        if (Input.GetKey(KeyCode.S))
        {
            // Translate changes the transform directly, so these steps are not checked for
            // collisions by the controller.
            transform.Translate(new Vector3(0, 0, Time.deltaTime*5));
        }
        if (Input.GetKey(KeyCode.W))
        {
            transform.Translate(new Vector3(0, 0, -(Time.deltaTime*5)));
        }
        if (Input.GetKey(KeyCode.D))
        {
            transform.Translate(new Vector3(-Time.deltaTime*5, 0, 0));
        }
        if (Input.GetKey(KeyCode.A))
        {
            transform.Translate(new Vector3(Time.deltaTime*5, 0, 0));
        }
        // On the ground the fall starts again from rest; in the air it grows by 9.81 per second.
        // The move is scaled by twice deltaTime.
        if (charController.isGrounded)
            ForwardDirection.y = 0;
        ForwardDirection.y -= gravity*Time.deltaTime;
        charController.Move(ForwardDirection*(Time.deltaTime*2));
    }

    /// <summary>
    /// Update reads charController, which is filled here. Unity runs Start before the first Update,
    /// so the field is set when Update first runs.
    /// </summary>
    public virtual void Start() =>
        charController = GetComponent<CharacterController>();


    public void Main()
    {
    }
}
