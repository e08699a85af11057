/*
 * Spinning pickup, destroyed after ten seconds if untouched, that gives the Player 10 health on
 * contact.
 */
using UnityEngine;

public class PowerFromAlien1 : MonoBehaviour {
	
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
			PlayerFight2.health += 10f;
			// 245 + 10 = 255 is cut to 250.
			if(PlayerFight2.health > 250f)
			{
				PlayerFight2.health =250f;
			}
			Destroy(gameObject);	
		}
	}
}
