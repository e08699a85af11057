using UnityEngine;

public class TergetInOthercs : MonoBehaviour {

	public Transform TargetShift;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {

		// Copied every frame. It stays null until some TargetHere has run Update.
		TargetShift = TargetHere.TRTestCharInCSCopy;
	}
}
