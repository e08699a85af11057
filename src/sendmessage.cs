/*
 * Pressing L sends ApplyDamage with 5 to the recier object and to this object, whose own handler
 * logs it.
 */
using System;
using UnityEngine;

[System.Serializable]
public class sendmessage : MonoBehaviour
{
	public GameObject recier;

	public virtual void Update()
	{
		if (Input.GetKeyDown("l"))
		{
			recier.SendMessage("ApplyDamage", 5f);
			gameObject.SendMessage("ApplyDamage", 5f);
		}
	}

	public virtual void ApplyDamage(float damage)
	{
		Debug.Log("Send Message " + damage);
	}
	
}
