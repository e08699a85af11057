/*
 * Pickup turning 100 degrees a second that expires after ten seconds and adds 80 health when the
 * Player enters its trigger.
 */
using UnityEngine;

public class PowerFromAlien4 : MonoBehaviour {
	
	void Start () {
		Destroy(gameObject, 10f);
	}
	
	void Update () {
		transform.Rotate(0f,100f*Time.deltaTime,0f);
	}
	
	void OnTriggerEnter(Collider triged)
	{
		if(triged.gameObject.tag=="Player")
		{
			PlayerFight2.health += 80f;
			// 200 + 80 = 280 is clamped to 250.
			if(PlayerFight2.health > 250f)
			{
				PlayerFight2.health =250f;
			}
			Destroy(gameObject);	
		}
	}
}
