using UnityEngine;

public class ShowBanner : MonoBehaviour {
	
	
	// Use this for initialization
	void Start () {
		// Start only prints to the console, and Update does nothing.
		print ("Banner Shows");
		
	}
	
	// Update is called once per frame
	void Update () {
		
	}
}
