/*
 * Offsets the object once, at start, from startingPosition by random X and Y amounts, each within
 * a tenth of plus or minus percentage; percentage 2 allows up to 0.2.
 */
using System;
using UnityEngine;

[System.Serializable]
public class shake : MonoBehaviour
{
	public float percentage = 2;

	public float randomXAmount;

	public float randomYAmount;

	public Vector3 shakeAmount;

	public Vector3 startingPosition;

	public virtual void Start()
	{
		randomXAmount = UnityEngine.Random.Range(-percentage, percentage);
		randomYAmount = UnityEngine.Random.Range(-percentage, percentage);
		shakeAmount = new Vector3(randomXAmount, randomYAmount, 0) * .1f;
		transform.localPosition = startingPosition + shakeAmount;
	}

	public virtual void Update()
	{
	}
	
}
