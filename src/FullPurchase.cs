using UnityEngine;

/// <summary>
/// Has no fields, and both Start and Update are empty.
/// </summary>
public class FullPurchase : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
