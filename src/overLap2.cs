using UnityEngine;
using PRIDALIN;
/**
 * the first script using overlap sphere with started fine as a asset.
 * but when used in terrain..not giving the expected results

*/

public class overLap2 : MonoBehaviour
{
	public float detectionRange;
	public float minDist;
	
	public Transform Point1;
	public Transform PointMin;
	
	/// <summary>
	/// Returns the Player collider that beats minDist, or null when none does.
	/// </summary>
	Transform FindNearestPointInSphere (float radius)
	{
		Transform target = null;
		float nearest = minDist;
		
		Collider[] colliders = Physics.OverlapSphere (this.transform.position, radius);
		
		foreach (Collider col in colliders) { 
			if (col && col.tag == "Player") {

				Debug.Log ("Found");
			 
				// A plain distance, not squared. It is compared with minDist in the same units.
				var dist = Vector3.Distance (transform.position, col.transform.position);
				Debug.Log ("Dist" + dist);
		
				if (dist < nearest) {
					// Each search starts again from minDist and keeps the nearest player found.
					nearest = dist;
					target = col.transform;
				} else {
					// Translate uses Point1's position as a local-space offset.
					transform.Translate (Point1.position);
				}
			}
		}
		return target;
	}
	
	void OnDrawGizmos ()
	{
		Gizmos.color = Color.blue;
		Gizmos.DrawWireSphere (transform.position, detectionRange);
	}
	
	void Update ()
	{
		// The search radius is fixed at 3. detectionRange only sizes the gizmo.
		int radius = 3;
		
		if (InputX.GetKeyDown (KeyCode.E)) {
			FindNearestPointInSphere (radius);
		}
	}
}
