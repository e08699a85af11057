/*
 * Each frame, casts a line between two anchor transforms and, when the first collider hit is the
 * object named "PlayerTargetPlane", draws a debug line and prints its name.
 */
using System;
using UnityEngine;
[Serializable]
public class CameraSystem2 : MonoBehaviour
{
	public Transform PointMin;

	public Transform PointMax;

	public RaycastHit hit;

	public virtual void Update()
	{
		Physics.Linecast(PointMin.position, PointMax.position, out hit);

        if (hit.collider != null && hit.collider.gameObject.name == "PlayerTargetPlane")
        {
            Debug.DrawLine(PointMin.position, PointMax.position, Color.cyan);      

            print("Collider: " + hit.collider.gameObject.name);
        }
    }

    public virtual void Main()
	{
	}

}
