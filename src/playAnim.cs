using System;
using UnityEngine;

/// <summary>
/// On the player: a tap or click that begins on the plane named "Attack" plays the attack clip
/// once.
/// </summary>
[Serializable]
public class playAnim : MonoBehaviour
{
    /// <summary>
    /// True while the attack clip plays. Aliens take weapon hits and TouchMov attacks only then.
    /// </summary>
    [NonSerialized]
    public static bool IsAttacking;

    public virtual void Update()
    {
        bool touchBegan = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
        if (touchBegan || Input.GetMouseButtonDown(0))
        {
            Vector3 screenPoint = touchBegan ? (Vector3) Input.GetTouch(0).position : Input.mousePosition;
            RaycastHit hit;
            if (Physics.Raycast(Camera.main.ScreenPointToRay(screenPoint), out hit) && hit.transform.name == "Attack")
            {
                animation["1h_attack2"].wrapMode = WrapMode.Once;
                animation.Play("1h_attack2");
            }
        }
        IsAttacking = animation.IsPlaying("1h_attack2");
    }
}
