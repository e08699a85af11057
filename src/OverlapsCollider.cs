using UnityEngine;
using System.Collections.Generic;

public class OverlapsCollider : MonoBehaviour {
	
	public float radius;
	public float distance;
	public  string ColliderName;
	public List<float> distanceList = new List<float>();
	public List<string> ColliderNameList = new List<string>();
	// Use this for initialization
	void Start () {
		//Enemy Will Scan Player
		InvokeRepeating ("GetColliderList", 0, 0.5f);
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
	
	void GetColliderList(){
		Collider[] hitcolliders;
		// Runs every 0.5 s. Each scan refills both lists with one entry per collider found,
		// including this object's own collider.
		hitcolliders = Physics.OverlapSphere(transform.position,radius);
		ColliderNameList.Clear();
		distanceList.Clear();
		foreach(Collider collide in hitcolliders)
		{
			// This is the squared distance between centers. Index i in distanceList matches index
			// i in ColliderNameList.
			distance=((transform.position-collide.transform.position).sqrMagnitude);
			
			
			ColliderName =collide.name;
			
			//Add list in list
			ColliderNameList.Add(ColliderName);
			distanceList.Add(distance);
			
			
		}
		
	}
	
	void OnDrawGizmos(){
		Gizmos.color=Color.green;
		Gizmos.DrawWireSphere (transform.position, radius);
	}
}
