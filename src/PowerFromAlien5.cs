/*
 * Rotating health pickup worth 60, self-destroyed after ten seconds or as soon as the Player
 * collects it.
 */
using UnityEngine;

public class PowerFromAlien5 : MonoBehaviour {
	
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
			PlayerFight2.health += 60f;
			// Keeps health at most 250.
			if(PlayerFight2.health > 250f)
			{
				PlayerFight2.health =250f;
			}
			Destroy(gameObject);	
		}
	}
}
