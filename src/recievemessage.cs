/*
 * Logs the damage amount whenever an ApplyDamage message reaches this object.
 */
using System;
using UnityEngine;

[System.Serializable]
public class recievemessage : MonoBehaviour
{
	public virtual void ApplyDamage(float damage)
	{
		Debug.Log("Recieve MEssage " + damage);
	}
	
}
