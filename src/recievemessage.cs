using System;
using Boo.Lang.Runtime;
using UnityEngine;
using Boo.Lang;

[System.Serializable]
public class recievemessage : MonoBehaviour
{
	/// <summary>
	/// Reached by name through SendMessage. It logs the damage appended to the text.
	/// </summary>
	public virtual void ApplyDamage(float damage)
	{
		Debug.Log(RuntimeServices.op_Addition("Recieve MEssage ", damage));
	}
	
}
