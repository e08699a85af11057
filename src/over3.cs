using UnityEngine;


/**  the second script which has used overlap detection in large areas */
public class over3 : MonoBehaviour {

	public int radius ;

	public Transform Point1;
	public Transform PointMin;

	public RaycastHit hit;
	
	public Transform target;
	
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		
		Collider[] colliders = Physics.OverlapSphere(transform.position, radius);
		foreach (Collider col in colliders)
		{
			
			// The truth test also rejects colliders destroyed since the overlap query.
			if (col && col.tag == "Player")
			{
				print("Found");
			}
			
			else
			{
				
				
				print ("  Not Found");
				
				// Point1's world position is written as localPosition. The two agree only when
				// there is no parent. The sphere is searched again there, and then at PointMin.
				transform.localPosition=Point1.position;
				
				if (System.Array.Exists(Physics.OverlapSphere(transform.position, radius), c => c.tag == "Player"))
				{
					print("found at point1");
				}
				
				else
				{
					print("Still Not Found");
					
					transform.localPosition=PointMin.position;
					if (System.Array.Exists(Physics.OverlapSphere(transform.position, radius), c => c.tag == "Player"))
					{
						print("Finaly found at point1");
					}
					
				}
				
				
				
			}
		}
		
	}
	void OnDrawGizmos()
	{
		Gizmos.color = Color.blue;
		// Draws the search sphere in the editor at the current whole-unit radius.
		Gizmos.DrawWireSphere(transform.position, radius);
	}
}
