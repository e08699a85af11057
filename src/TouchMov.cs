/*
 * Drives a third-person character. Every frame starts a MoveByKey coroutine, which either begins
 * an attack or turns the character with the mouse and moves it. The static RendererStatus and
 * instance hitMonster stay true for 0.6 s of an attack. They block new attacks and are visible to
 * other classes.
 */
using System;
using UnityEngine;

[Serializable]
public class TouchMov : MonoBehaviour
{
    /// <summary>
    /// Static, so this single value is shared by every TouchMov.
    /// </summary>
    [NonSerialized]
    public static bool RendererStatus;
    public bool hitMonster;
    [NonSerialized]
    public static bool hitMonster1;
    public float speed;
    public float jumpSpeed;
    public float gravity;
    public bool thisDisable;

    public TouchMov()
    {
        speed = 6f;
        jumpSpeed = 8f;
        gravity = 20f;
        thisDisable = true;
        moveDirection = Vector3.zero;
    }

    public Vector3 moveDirection;
    public bool IsPaused;

    public virtual void Start()
    {
    }

    /// <summary>
    /// Starts a new MoveByKey every frame, which turns and moves this frame. One that starts an
    /// attack only holds the hit flags for 0.6 seconds, and no other starts one while they are up.
    /// </summary>
    public virtual void Update() => StartCoroutine(MoveByKey());

    public virtual System.Collections.IEnumerator MoveByKey()
    {
        var controller = GetComponent<CharacterController>();
        // After these three lines moveDirection is still zero, since zero scaled or turned stays
        // zero. Speed only takes effect in the Move call below.
        moveDirection = Vector3.zero;
        moveDirection = transform.TransformDirection(moveDirection);
        moveDirection *= speed;
        // Only one key counts, in the order W, S, A, D. A diagonal press moves along the first key
        // held.
        if (Input.GetKey(KeyCode.W))
        {
            moveDirection += transform.forward;
        }
        else
        {
            if (Input.GetKey(KeyCode.S))
            {
                moveDirection += -transform.forward;
            }
            else
            {
                if (Input.GetKey(KeyCode.A))
                {
                    moveDirection += -transform.right;
                }
                else
                {
                    if (Input.GetKey(KeyCode.D))
                    {
                        moveDirection += transform.right;
                    }
                }
            }
        }
        // The hitMonster check lets a new attack start only once the last one's 0.6 s wait has
        // ended.
        if ((playAnim.IsAttacking || Input.GetKeyDown(KeyCode.O)) && !hitMonster)
        {
            RendererStatus = true;
            hitMonster = true;
            if (!animation.IsPlaying("1h_attack2"))
            {
                animation["1h_attack2"].wrapMode = WrapMode.Once;
                animation.CrossFade("1h_attack2");
            }
            else
            {
                RendererStatus = true;
                hitMonster = true;
            }
            // A coroutine that attacks neither turns nor moves the character.
            yield return new WaitForSeconds(0.6f);
            RendererStatus = false;
            hitMonster = false;
            yield break;
        }
        Vector3 currentAngles = transform.eulerAngles;
        float yaw = currentAngles.y + 2*Input.GetAxis("Mouse X");
        Vector3 newAngles = currentAngles;
        newAngles.y = yaw;
        transform.eulerAngles = newAngles;
        // At 60 fps, with deltaTime about 0.0167, y falls by 20·5·0.0167 ≈ 1.67, and Move then
        // scales it by 0.0167·6 to about 0.17 units down.
        moveDirection.y -= gravity*Time.deltaTime*5;
        // Holding W gives a forward step of 0.0167·6 = 0.1 units at 60 fps, which is 6 units per
        // second.
        controller.Move(moveDirection*Time.deltaTime*speed);
    }

    public void Main()
    {
    }
}
