using UnityEngine;

public class path1 : MonoBehaviour {

	public NavMeshAgent agent1;
	
	public Transform Targer1;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Set every frame so the agent follows Targer1 as it moves.
		agent1.SetDestination(Targer1.position);


	}	



}
