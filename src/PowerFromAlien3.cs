/*
 * Spinning ten-second pickup that heals a Player-tagged collider by 50, clamped to a 250 maximum,
 * then destroys itself.
 */
using UnityEngine;

public class PowerFromAlien3 : MonoBehaviour {
	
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
			if(PlayerFight2.health > 250f)
			{
				PlayerFight2.health =250f;
			}
			Destroy(gameObject);	
		}
	}
}
