/*
 * Each frame, casts a ray forward from this object up to DistanceToPlayer and calls BeTransparent
 * on every hit collider's renderer's AutoTransparent component, adding one first if absent.
 */
using UnityEngine;

public class ClearSight : MonoBehaviour {

	public float DistanceToPlayer = 5f;
	
	// Update is called once per frame
	void Update () {
		RaycastHit[] hits;
		hits = Physics.RaycastAll(transform.position, transform.forward, DistanceToPlayer);
		foreach(RaycastHit hit in hits)
		{
			
			Renderer HitRender = hit.collider.GetComponent<Renderer>();
			if(HitRender == null)
				continue;
			
			AutoTransparent Transparent = HitRender.GetComponent<AutoTransparent>();
			if(Transparent == null)
			{
				Transparent = HitRender.gameObject.AddComponent<AutoTransparent>();
			}
			
			Transparent.BeTransparent();
			
		}
	}
}
