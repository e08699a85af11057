using UnityEngine;

public class RadarScanner : MonoBehaviour {
	
	public int RotationSpeed;
	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
		// RotationSpeed is in degrees per second about the local up axis; deltaTime keeps it
		// independent of frame rate.
		transform.Rotate(Vector3.up * Time.deltaTime * RotationSpeed);
			}
}
