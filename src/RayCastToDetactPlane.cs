using System;
using UnityEngine;

/// <summary>
/// On the HUD camera: a tap or click sends "ClickEffect" to the plane it hits and raises
/// weaponSwitch when that plane is "WeaponChange".
/// </summary>
[Serializable]
public class RayCastToDetactPlane : MonoBehaviour
{
    /// <summary>
    /// True only for the frame in which a tap or click begins on "WeaponChange", so Weapon moves on
    /// one weapon per tap.
    /// </summary>
    [NonSerialized]
    public static bool weaponSwitch;

    public virtual void Update()
    {
        weaponSwitch = false;
        bool touchBegan = Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began;
        if (!touchBegan && !Input.GetMouseButtonDown(0))
            return;

        Vector3 screenPoint = touchBegan ? (Vector3) Input.GetTouch(0).position : Input.mousePosition;
        RaycastHit hit;
        if (Physics.Raycast(camera.ScreenPointToRay(screenPoint), out hit))
        {
            hit.transform.SendMessage("ClickEffect", SendMessageOptions.DontRequireReceiver);
            if (hit.transform.name == "WeaponChange")
                weaponSwitch = true;
        }
    }
}
