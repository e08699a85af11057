/*
 * Logs a message whenever a collider enters this object's trigger.
 */
using System;
using UnityEngine;

[System.Serializable]
public class triggerOnCube : MonoBehaviour
{
	public virtual void Update()
	{

	}

	public virtual void OnTriggerEnter()
	{
		Debug.Log("touched ");
	}
	

}
