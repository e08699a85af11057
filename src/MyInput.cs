/*
 * Holds a static XInput flag that starts true; Start does nothing.
 */
using UnityEngine;

public class MyInput : MonoBehaviour
{
	public static bool XInput=true;
	
	void Start()
	{
	}
}
