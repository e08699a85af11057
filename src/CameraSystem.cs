/*
 * Each frame, moves this object toward whichever of three anchor points has a clear line to the
 * target. It tries PointMax first, then PointMiddle, and falls back to PointMin. A line counts as
 * clear when the first collider it meets is tagged "Player".
 */
using System;
using UnityEngine;
[Serializable]
public class CameraSystem : MonoBehaviour
{
	public int radius;

	public Transform PointMiddle;

	public Transform PointMin;

	public Transform PointMax;

	public RaycastHit hit;

	public Transform target;
	
	/// <summary>
	/// Only PointMax1 is written here, at the start of each Update.
	/// </summary>
	public Vector3 PointMax1;
	public Vector3 PointMiddle1;
	public Vector3 PointMin1;
	public bool script = false;

	public virtual void Update()
	{		
		PointMax1 = PointMax.position;
        Physics.Linecast(PointMax.position, target.position, out hit);

        // A linecast that hits nothing leaves hit.collider null, which counts as no clear line.
        try
        {
            if (hit.collider && hit.collider.gameObject.tag == "Player")
            {
                Debug.DrawLine(PointMax.position, target.position, Color.cyan);
               

                // Lerp clamps its factor to 1, so at 60 fps (factor about 0.17) the object closes
                // about a sixth of the remaining gap each frame, and above 0.1 seconds per frame
                // it snaps straight there.
                transform.position = Vector3.Lerp(transform.position, PointMax.position, Time.deltaTime * 10);
            }
            else
            {


                Collider[] hitColliders = Physics.OverlapSphere(transform.position, radius);

                Physics.Linecast(PointMiddle.position, target.position, out hit);
                Debug.DrawLine(PointMiddle.position, target.position, Color.cyan);
                if (hit.collider && hit.collider.gameObject.tag == "Player")
                {
                    transform.position = Vector3.Lerp(transform.position, PointMiddle.position, Time.deltaTime * 10);
                    
                }
                else
                {
                    transform.position = Vector3.Lerp(transform.position, PointMin.position, Time.deltaTime * 10);
                    Physics.Linecast(PointMin.position, target.position, out hit);
                    Debug.DrawLine(PointMin.position, target.position, Color.cyan);
                }

            }
        }
        catch (Exception e)
        {
            // Exceptions raised in the block are logged and then swallowed. An unassigned
            // PointMiddle or PointMin is one source, so the frame ends without moving.
            Debug.Log("Ignore this error" + e);
        }
            

		}

    public virtual void OnDrawGizmos()
    {

        Gizmos.color = Color.blue;
        // Shows the OverlapSphere radius in the editor.
        Gizmos.DrawWireSphere(transform.position, radius);
    }

    public virtual void Main()
	{
	}

}
