/*
 * Turns this object's collider off while the player is far away and back on when the player comes
 * near. It finds the tagged player after 0.01 s and starts the distance check after 1 s. The check
 * then reschedules itself at a random 0.2–0.5 s interval.
 */
using UnityEngine;

public class ColliderOff : MonoBehaviour {
	public Transform Player;
	public float Distance;
	public float MinDiatance;
	bool ColliderEnabled =true;

	// Use this for initialization
	void Start () {

		Invoke ("FindPlayer", 0.01f);
		Invoke ("FindDistanceFromPlayer", 1f);
	}

	void FindDistanceFromPlayer(){// Distance And Collider Management
		
		if (Player) {
			// Squared distance, so MinDiatance must be set as a squared value: to switch off
			// beyond 10 units, use 100.
			Distance = (transform.position - Player.position).sqrMagnitude;
			
		}
		if (Distance > MinDiatance)
		{
			// ColliderEnabled mirrors the collider's state, so the collider is only touched when
			// the state actually changes.
			if(ColliderEnabled==true)
			{
				GetComponent<Collider>().enabled =false;
				ColliderEnabled =false;
			}
		}
		else
		{
			if(ColliderEnabled ==false)
			{
				GetComponent<Collider>().enabled =true;
				ColliderEnabled =true;
			}
		}
		Invoke ("FindDistanceFromPlayer", Random.Range(0.2f,0.5f));
		
	}

	void FindPlayer(){
		if (!Player) {
			Player = (GameObject.FindGameObjectWithTag ("Player").transform);
		}
		
	}
}
