using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class triggerOnCube : MonoBehaviour
{
	public virtual void Update()
	{

	}

	/// <summary>
	/// Unity calls this when a collider enters this trigger. It only logs.
	/// </summary>
	public virtual void OnTriggerEnter()
	{
		Debug.Log("touched ");
	}
	

}
