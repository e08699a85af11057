/*
 * Spinning pickup giving 200 health on Player contact and vanishing after ten seconds.
 */
using UnityEngine;

public class PowerFromAlien8 : MonoBehaviour {
	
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
			PlayerFight2.health += 200f;
			// Any health above 50 before pickup ends at the 250 cap.
			if(PlayerFight2.health > 250f)
			{
				PlayerFight2.health =250f;
			}
			Destroy(gameObject);	
		}
	}
}
