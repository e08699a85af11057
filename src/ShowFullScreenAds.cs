using UnityEngine;

/// <summary>
/// Has no fields, and its only method, Start, is empty.
/// </summary>
public class ShowFullScreenAds : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
