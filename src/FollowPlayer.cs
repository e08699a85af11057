using UnityEngine;

public class FollowPlayer : MonoBehaviour {
	public Transform Player;
	Vector3 PlayerCurrentPosition =new Vector3();
	// Use this for initialization
	void Start () {
		Player =(GameObject.FindGameObjectWithTag ("Player").transform);
	}
	
	// Update is called once per frame
	void Update () {
		// Tracks the player's x and z at a fixed world height of 200 and copies its rotation.
		PlayerCurrentPosition.y =200;
		PlayerCurrentPosition.x =Player.position.x;
		PlayerCurrentPosition.z =Player.position.z;
		
		transform.position =PlayerCurrentPosition;
		transform.rotation =Player.rotation;
	}
}
