using UnityEngine;

public class StarRotation : MonoBehaviour {

	
	public int RotationSpeed = 2;

	// Use this for initialization
	void Start () {

	
	}
	
	// Update is called once per frame
	void Update () {
		
		// RotationSpeed is degrees per second about local up. At 2, one full turn takes 180
		// seconds.
		transform.Rotate(Vector3.up * Time.deltaTime * RotationSpeed);
	}
}
