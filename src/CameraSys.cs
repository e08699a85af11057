/*
 * Each frame, casts a line between two anchor transforms and, when the first collider hit is
 * tagged "IdealPosition", draws a cyan debug line and logs.
 */
using System;
using UnityEngine;
[Serializable]
public class CameraSys : MonoBehaviour
{
    public Transform PointMin;
    public Transform PointMax;
    public RaycastHit hit;


    public virtual void Start()
    {
    }

    public virtual void Update()
    {
        // Only the first collider along the line is reported, so anything in front of the tagged
        // object hides it.
        Physics.Linecast(PointMin.position, PointMax.position, out hit);

        if (hit.collider != null && hit.collider.gameObject.tag == "IdealPosition")
        {
            Debug.DrawLine(PointMin.position, PointMax.position, Color.cyan);
            Debug.Log("Player  Found");
        }
    }

    public virtual void Main()
    {
    }

}
