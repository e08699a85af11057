/*
 * Spinning pickup lasting ten seconds; touching the Player adds 50 to the static
 * PlayerFight2.health and removes it.
 */
using UnityEngine;

public class PowerFromAlien2 : MonoBehaviour {
	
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
			PlayerFight2.health += 50f;
			// 220 + 50 = 270 is clamped to 250.
			if(PlayerFight2.health > 250f)
			{
				PlayerFight2.health =250f;
			}
			Destroy(gameObject);	
		}
	}
}
