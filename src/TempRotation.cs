/*
 * Spins the object 100 degrees a second; plays idle3 when enabled.
 */
using UnityEngine;

public class TempRotation : MonoBehaviour {

void Update() 
{
	transform.Rotate( 0,100*Time.deltaTime,0);
}

void OnEnable()
{
	if (gameObject.activeSelf)
	GetComponent<Animation>().CrossFade("idle3");
}
}
