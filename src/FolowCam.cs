/*
 * Sets a default distance of 2.8 and height of 2, then records the object's starting x and z Euler
 * angles when Start runs.
 */
using System;
using UnityEngine;
[Serializable]
public class FolowCam : MonoBehaviour
{
	public Transform target;

	public float distance;

	public float targetHeight;

	private float x;

	private float z;

	public FolowCam()
	{
		this.distance = 2.8f;
		this.targetHeight = 2f;
	}

	public virtual void Start()
	{
		Vector3 angles = this.transform.eulerAngles;
		x = angles.x;
		z = angles.z;
	}

	public virtual void LateUpdate()
	{
	}

	public virtual void Main()
	{
	}

}
